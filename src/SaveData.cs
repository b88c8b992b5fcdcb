/*
 * Holds the game's settings and three save slots, and writes them to and reads them from one
 * binary file through BinaryFormatter. Each slot bundles an opened flag with an Evolution, a
 * StageInformation and a GameHistory. currentGame picks the slot that the Current* properties
 * return. GetObjectData and the serialization constructor write and read the same keys, in the
 * same order. Load deserializes a separate instance and copies its fields into this one. The Music
 * and Sounds setters also push the volume onto the scene's AudioSources, so loading or changing a
 * volume needs those scene objects to exist.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

[Serializable()]
public class SaveData : ISerializable
{
    public readonly static int demoLevels = 3;
    public readonly static int finishedLevels = 9;
    public readonly static int allLevels = 9;
    readonly string filename = "BELNODOR.save";
    float music, sounds;
    public bool showInfo;
    public bool vibrate;
    int currentGame;
    public bool isDemo;
    public static bool DevelopFunctionsON;
    bool 

    opened1, opened2, opened3;

    Evolution 
        evolution1, evolution2, evolution3;

    StageInformation
        stages1, stages2, stages3;

    GameHistory
        history1, history2, history3;




    public SaveData ()
    {
        // Going through the CurrentGame setter also marks slot 1 as opened.
        CurrentGame = 1;
        isDemo = true;
        music = 1.0f;
        sounds = 1.0f;
        showInfo = false;
        vibrate = false;

        evolution1 = new Evolution(false);
        evolution2 = new Evolution(false);
        evolution3 = new Evolution(false);
        stages1 = new StageInformation (false);
        stages2 = new StageInformation (false);
        stages3 = new StageInformation (false);
        history1 = new GameHistory (false);
        history2 = new GameHistory (false);
        history3 = new GameHistory (false);
    }
    /// <summary>
    /// Called by BinaryFormatter when it reads the file. The keys must match GetObjectData exactly,
    /// including "sound" for the sounds field. Fields are assigned directly, so no scene volumes
    /// change and no slot gets opened here.
    /// </summary>
    public SaveData (SerializationInfo info, StreamingContext ctxt)
    {
        this.music = (float)info.GetValue ("music", typeof(float));
        this.sounds = (float)info.GetValue ("sound", typeof(float));
        this.showInfo = (bool)info.GetValue ("showInfo", typeof(bool));
        this.vibrate = (bool)info.GetValue ("vibrate", typeof(bool));

        this.isDemo = (bool)info.GetValue ("isDemo", typeof(bool));
        currentGame = (int)info.GetValue ("currentGame", typeof(int));

        opened1 = (bool)info.GetValue ("opened1", typeof(bool));
        opened2 = (bool)info.GetValue ("opened2", typeof(bool));
        opened3 = (bool)info.GetValue ("opened3", typeof(bool));

        evolution1 = (Evolution)info.GetValue ("evolution1", typeof(Evolution));
        stages1 = (StageInformation)info.GetValue ("stages1", typeof(StageInformation));
        history1 = (GameHistory)info.GetValue ("history1", typeof(GameHistory));

        evolution2 = (Evolution)info.GetValue ("evolution2", typeof(Evolution));
        stages2 = (StageInformation)info.GetValue ("stages2", typeof(StageInformation));
        history2 = (GameHistory)info.GetValue ("history2", typeof(GameHistory));

        evolution3 = (Evolution)info.GetValue ("evolution3", typeof(Evolution));
        stages3 = (StageInformation)info.GetValue ("stages3", typeof(StageInformation));
        history3 = (GameHistory)info.GetValue ("history3", typeof(GameHistory));
    }

    /// <summary>
    /// Resets one slot to fresh objects and marks it closed. Slots 1 and 2 are always built with
    /// false. Slot 3 is built with DevelopFunctionsON. A number outside 1 to 3 leaves every slot
    /// unchanged.
    /// </summary>
    public void DeleteSlot(int num)
    {
        switch (num) {
            case 1: 
                evolution1 = new Evolution (false); 
                stages1 = new StageInformation (false); 
                history1 = new GameHistory (false);
                opened1 = false;
                break;
            case 2: 
                evolution2 = new Evolution (false);
                stages2 = new StageInformation (false); 
                history2 = new GameHistory (false);
                opened2 = false;
                break;
            case 3: 
                evolution3 = new Evolution (DevelopFunctionsON);
                stages3 = new StageInformation (DevelopFunctionsON);
                history3 = new GameHistory (DevelopFunctionsON);
                opened3 = false;
                break;
            default:
                break;
        }
        // This sets isDemo on the instance held in _Save.saveData, which is not necessarily this
        // one.
        if(SaveData.DevelopFunctionsON ){ _Save.saveData.isDemo = true;}
    }

    /// <summary>
    /// Numbers outside 1 to 3 report false, not an error.
    /// </summary>
    public bool IsOpened(int i)
    {
        switch (i) {
        case 1: return opened1; 
        case 2: return opened2; 
        case 3: return opened3; 
        default: return false;
        }
    }
    public void setMusic(float val)
    {
        this.Music = val;
    }
    public void setSound(float val)
    {
        this.Sounds = val;
    }
    public float Music
    {
        get 
        {
            return music;
        }
        // Besides storing the value, the setter applies it to every AudioSource under the object
        // named "Musics". That object must be present in the loaded scene.
        set 
        {
            music = value;

            GameObject go = GameObject.Find("Musics");
            AudioSource[] musicSources = go.GetComponentsInChildren<AudioSource>();
            foreach (AudioSource a in musicSources)
            {
                a.volume = value;
            }
        }
    }
    public float Sounds
    {
        get 
        {
            return sounds;
        }
        // The "Sounds" object is required. The "Enemies" and "EnemyPref" objects are optional and
        // are skipped when absent, so sources on enemies spawned later keep whatever volume they
        // start with.
        set 
        {
            sounds = value;

            GameObject soundCollector = GameObject.Find("Sounds");
            GameObject enemiesCollector = GameObject.Find("Enemies");
            GameObject enemyPref = GameObject.Find("EnemyPref");
            AudioSource[] soundSources = soundCollector.GetComponentsInChildren<AudioSource>();
            foreach (AudioSource a in soundSources)
            {
                a.volume = value;
            }
            if (enemiesCollector != null)
            {
                soundSources = enemiesCollector.GetComponentsInChildren<AudioSource>();
                foreach (AudioSource a in soundSources)
                {
                    a.volume = value;
                }
            }
            if (enemyPref != null)
            {
                soundSources = enemyPref.GetComponentsInChildren<AudioSource>();
                foreach (AudioSource a in soundSources)
                {
                    a.volume = value;
                }
            }
        }
    }
    public int CurrentGame
    {
        get 
        {
            return currentGame;
        }
        // Values outside 1 to 3 are ignored. A valid value both selects the slot and permanently
        // marks it opened. For example, CurrentGame = 2 sets currentGame to 2 and opened2 to true.
        set 
        {
            if (1 <= value && value <= 3)
            {
                currentGame = value;
            }
            switch (value) {
                case 1: opened1 = true; break;
                case 2: opened2 = true; break;
                case 3: opened3 = true; break;
                default: break;
            }
        }
    }
    /// <summary>
    /// Returns null if currentGame holds a value outside 1 to 3, which is possible after
    /// deserializing a file.
    /// </summary>
    public Evolution CurrentEvolution
    {
        get 
        {
            switch (currentGame) { 
                case 1: return evolution1; 
                case 2: return evolution2; 
                case 3: return evolution3; 
            default: return null; 
            }
        }
    }
    public Evolution GetEvolution(int i)
    {
        switch (i) { 
                case 1: return evolution1; 
                case 2: return evolution2; 
                case 3: return evolution3; 
            default: return null; 
            }
    }
    public StageInformation GetStages(int i)
    {
        switch (i) {
        case 1: return stages1; 
        case 2: return stages2; 
        case 3: return stages3; 
        default: return null; 
        }
    }
    public StageInformation CurrentStages
    {
        get 
        {
            switch (currentGame) { 
                case 1: return stages1; 
                case 2: return stages2; 
                case 3: return stages3; 
            default: return null; 
            }
        }
    }
    public GameHistory CurrentGameHistory
    {
        get 
        {
            switch (currentGame) { 
                case 1: return history1; 
                case 2: return history2; 
                case 3: return history3; 
                default: return null; 
            }
        }
    }

    public GameHistory GetGameHistory(int i)
    {
        switch (i)
        {
            case 1: return history1;
            case 2: return history2;
            case 3: return history3;
            default: return null;
        }
    }
    /// <summary>
    /// The Music and Sounds getters have no side effects, so reading them here touches no scene
    /// objects.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
    {
        info.AddValue ("music", this.Music);
        info.AddValue ("sound", this.Sounds);
        info.AddValue ("showInfo", this.showInfo);
        info.AddValue ("vibrate", this.vibrate);
        info.AddValue ("isDemo", this.isDemo);
        info.AddValue ("currentGame", currentGame);

        info.AddValue ("opened1", opened1);
        info.AddValue ("opened2", opened2);
        info.AddValue ("opened3", opened3);

        info.AddValue ("evolution1",evolution1);
        info.AddValue ("stages1",stages1);
        info.AddValue ("history1",history1);

        info.AddValue ("evolution2",evolution2);
        info.AddValue ("stages2",stages2);
        info.AddValue ("history2",history2);

        info.AddValue ("evolution3",evolution3);
        info.AddValue ("stages3",stages3);
        info.AddValue ("history3",history3);
    }
    /// <summary>
    /// A missing file and any read or format error are both only logged, and this object keeps the
    /// values it already had. In practice these are the constructor defaults when Load is the first
    /// call.
    /// </summary>
    public void Load()
    {
        try
        {
            using Stream openFileStream = File.Open(PlatformDependent.PathForDocumentsFile(filename), FileMode.Open);
            BinaryFormatter deserializer = new BinaryFormatter();
            // The binder resolves every stored type against the running assembly.
            deserializer.Binder = new VersionDeserializationBinder();
            SaveData saveData = (SaveData)deserializer.Deserialize(openFileStream);

            openFileStream.Close();
            // Assigning through the properties rather than the fields also applies the loaded
            // volumes to the scene's audio sources.
            Music = saveData.music;
            Sounds = saveData.sounds;
            // The setter opens the selected slot. The opened flags copied just below then
            // overwrite that with the saved values.
            CurrentGame = saveData.currentGame ;
            this.showInfo = saveData.showInfo;
            this.vibrate = saveData.vibrate;
            this.isDemo = saveData.isDemo;

            opened1 = saveData.opened1;
            stages1 = saveData.stages1;
            evolution1 = saveData.evolution1;
            history1 = saveData.history1;

            opened2 = saveData.opened2;
            stages2 = saveData.stages2;
            evolution2 = saveData.evolution2;
            history2 = saveData.history2;

            opened3 = saveData.opened3;
            stages3 = saveData.stages3;
            evolution3 = saveData.evolution3;
            history3 = saveData.history3;
        }
        catch (FileNotFoundException)
        {
            Debug.Log("New Save File");
        }
        catch (Exception e)
        {
            Debug.Log("Save File unreadable, a new one is used: " + e.Message);
        }
    }
    /// <summary>
    /// FileMode.Create truncates any existing file before writing. A failure is only logged, and
    /// the file may then be left partly written.
    /// </summary>
    public void Save()
    {
        try
        {
            using Stream openFileStream = File.Open(PlatformDependent.PathForDocumentsFile(filename), FileMode.Create);
            BinaryFormatter serializer = new BinaryFormatter();
            serializer.Binder = new VersionDeserializationBinder();
            serializer.Serialize(openFileStream, this);
            openFileStream.Close();
        }
        catch (Exception e)
        {
            Debug.Log("Save failed: " + e.Message);
        }
    }
}
/// <summary>
/// Rewrites every incoming type reference so it resolves to a type of the same name in the running
/// assembly. The assembly identity recorded in an older save file is therefore ignored when it is
/// read back. If either name is empty, it returns null.
/// </summary>
public sealed class VersionDeserializationBinder : SerializationBinder
{
    public VersionDeserializationBinder() { }
    public override Type BindToType(string assemblyName, string typeName)
    {
        if (!string.IsNullOrEmpty(assemblyName) && !string.IsNullOrEmpty(typeName))
        {
            assemblyName = System.Reflection.Assembly.GetExecutingAssembly().FullName;
            return Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
        }
        return null;
    }
}

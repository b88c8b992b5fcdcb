using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Stands in for the animation clips and the finale's timeline, which the engine plays and which are not
/// written: where the code's own animator parameters say a clip plays, it fires the events the code shows
/// that clip calls, by name on the scripts of the animator's object as the engine does, and nothing more.
/// The persons' clips call Child.Atack and Child.Deytroy on their sprites, which hand on to the person;
/// here the animator is the person's own, so the person's method is named. A clip plays when (its "when"):
/// - "life=N": the animator's life (Person.State) holds N; the clip loops while it does;
/// - "name": the code sets that trigger, which the clip takes;
/// - "name=V": the bool or integer turns to V;
/// - "enabled": the code turns the animator on;
/// - "": the object is there (the finale's timeline).
/// A clip is written as the times of its events, in seconds at the animator's speed (so still while
/// paused), each followed by the events then. Born and death clips are blank and end at once (the dragon's
/// body stays, laid on the field, and so does Fenrir's grave); the others are taken as one second long
/// unless the code gives the length: a loop ends in the ChangeState the person's code calls then, an
/// attack's after its hit, a spent effect's in its removal (Effect.Determinate, or Child.DeytroyThis on
/// the prefabs that play/Scenes.cs gives a Child). A clip that starts, or a change of state, cuts the one
/// that plays.
/// </summary>
public class ClipEvents : MonoBehaviour
{
	static readonly string[,] clips = {
		// The persons; a class's own clip comes before its base class's.
		{ "Person", "life=1", "0 Born" },
		{ "Person", "life=2", "1 ChangeState" },
		{ "Person", "life=3", "1 AtackOponent ChangeState" },
		{ "Person", "life=4", "0 Destroy" },
		{ "Bomber", "life=4", "0 Explonde Destroy" },
		{ "Eggs", "life=2", "1 Hatch" },
		{ "Efreeti", "life=3", "1 Transform ChangeState" },
		{ "Efreeti", "life=5", "1 Rise ChangeState" },
		{ "GiantWaspSpider", "life=5", "1 Oviposit EndOviposit" },
		{ "BlackWidow", "life=5", "1 Oviposit EndOviposit" },
		{ "BlackWidow", "life=6", "1 EndMeditation" },
		{ "BlackWidow", "life=7", "1 Roar EndRoar" },
		{ "BloodShaman", "life=5", "1 Heal ChangeState" },
		{ "Captain", "life=5", "1 Roar ChangeState" },
		{ "ShadowMonk", "life=3", "1 Chant ChangeState" },
		// The bear lasts SoulShaman.transformTime.
		{ "SoulShaman", "life=5", "0 Transform 1.4 BearStateAtack:2 2.8 EndTransform CS" },
		{ "WhiteWalker", "life=5", "1 CurseEnemies ChangeState" },
		// Fenrir: guarding, attacking (blocking from the strike to its end), running, dead.
		{ "Wolf", "life=2", "1 ChS" },
		{ "Wolf", "life=3", "0.5 AtackOponent 1 EndAtack TryToStartRangeAtack ChS" },
		{ "Wolf", "life=4", "" },
		{ "Wolf", "life=5", "1 TryToStartRangeAtack ChS" },
		{ "Wolf", "scratch", "1 ExtraScratch ChS" },
		{ "Wolf", "range", "0 StartRangeAtack 0.5 RangeAtack 1 EndRangeAtack ChS" },
		// The dragon walks (move_forvard says which way) or stands, and its actions.
		{ "DragonBoss", "life=2", "0 SetSpeed:1 1 ChangeState" },
		{ "DragonBoss", "life=3", "0 SetSpeed:0 1 ChangeState" },
		{ "DragonBoss", "life=4", "0 OnField" },
		{ "DragonBoss", "fire", "0.5 PlayDragonSound:breth BrethFireBall 1 ChangeState" },
		{ "DragonBoss", "wing", "0.5 PlayDragonSound:wing StartWind 1 ChangeState" },
		{ "DragonBoss", "claw", "0.5 PlayDragonSound:scratch ClawOponent 1 ChangeState" },
		{ "DragonBoss", "roar", "0.5 PlayDragonSound:roar Roar 1 ChangeState" },
		{ "DragonBoss", "long_roar", "0.5 PlayDragonSound:longRoar LongRoar 1 ChangeState" },
		{ "DragonBoss", "shield_mechanic", "0.5 PlayDragonSound:shieldUp NewShieldUp:Mechanic 1 ChangeState" },
		{ "DragonBoss", "shield_poison", "0.5 PlayDragonSound:shieldUp NewShieldUp:Poison 1 ChangeState" },
		{ "DragonBoss", "shield_fire", "0.5 PlayDragonSound:shieldUp NewShieldUp:Fire 1 ChangeState" },
		// The spells, and the effects that go at the end of their clips.
		{ "LifeUp", "LifeUp", "0.1 Heal 0.2 Heal 0.3 Heal 0.4 Heal 0.5 Heal 0.6 Heal 0.7 Heal 0.8 Heal 0.9 Heal 1 Heal Determinatable" },
		{ "Freeze", "start", "0.5 FreeseEnemies 1 Determinate" },
		{ "Poison", "start", "0.5 PoisonEnemies 1 Determinate" },
		{ "Hypnosis", "end", "1 Dehypnotise" },
		{ "Phoenix", "start", "1 Determinatable" },
		{ "Ice", "end", "1 Determinate" },
		{ "EarthSpikes", "Start", "1 Determinate" },
		{ "HypnoEnd", "start", "1 DeytroyParent" },
		{ "FireBigExp", "start", "1 DeytroyThis" },
		{ "SmallWind", "Type=1", "1 DeytroyThis" },
		{ "SmallWind", "Type=2", "1 DeytroyThis" },
		{ "DustCloud", "Start", "1 DeytroyThis" },
		{ "LightningBegin", "Start", "1 DeytroyThis" },
		{ "LightningEnd", "Start", "1 DeytroyThis" },
		{ "IceSparkle", "start", "1 DeytroyThis" },
		{ "ShieldFire", "out", "1 DeytroyThis" },
		{ "Coins", "started=True", "1 DeytroyThis" },
		// The menus' slides, and the finale's timeline: each title after the one before has gone
		// (Finale.ShowForTime: 2 s in, the hold, 1 s out).
		{ "Dialog", "in=True", "1 DialogIn" },
		{ "Dialog", "in=False", "1 DialogOut" },
		{ "Medal", "in=True", "1 ChangeMedal" },
		{ "Cube", "in=True", "1 Enable" },
		{ "Cube", "in=False", "1 Disable" },
		{ "DifficultySelection", "enabled", "1 IsOut" },
		{ "Finale", "", "0 ShowBELNODOR 5 ShowBPE 10 ShowMCS 15 ShowSTT 23 WriteThanks StartFireWork" },
	};

	/// <summary>
	/// A clip that plays: its events to come, the time into it and its length, and the state it began in.
	/// </summary>
	class Playing
	{
		public readonly Queue<KeyValuePair<float, string>> events = new Queue<KeyValuePair<float, string>>();
		public float time, length;
		public int life;
	}

	readonly Dictionary<Animator, Playing> playing = new Dictionary<Animator, Playing>(ReferenceEqualityComparer.Instance);
	// What each animator's parameters were when last seen (those of "name=V", "enabled" and "").
	readonly Dictionary<Animator, Dictionary<string, string>> seen = new Dictionary<Animator, Dictionary<string, string>>(ReferenceEqualityComparer.Instance);
	float last;

	void Start()
	{
		last = Time.time;
	}

	void Update()
	{
		float step = Time.time - last;
		last = Time.time;
		foreach (Animator a in EngineHost.Components<Animator>())
			Play(a, step);
		foreach (Animator gone in new List<Animator>(seen.Keys))
			if (gone == null) {
				seen.Remove(gone);
				playing.Remove(gone);
			}
	}

	void Play(Animator a, float step)
	{
		Dictionary<string, string> clipOf = Clips(a.gameObject);
		if (clipOf.Count == 0)
			return;
		if (!seen.TryGetValue(a, out Dictionary<string, string> was))
			seen[a] = was = new Dictionary<string, string>();
		if (!a.enabled) {
			was["enabled"] = "False";
			return;
		}
		int life = a.GetInteger("life");
		playing.TryGetValue(a, out Playing now);
		if (now != null && now.life != life)
			now = null;
		bool started = false;
		foreach (KeyValuePair<string, string> clip in clipOf)
			if (Starts(a, was, clip.Key, started)) {
				now = Begin(clip.Value, life);
				started = true;
			}
		if (now == null && clipOf.TryGetValue("life=" + life, out string loop))
			now = Begin(loop, life);
		if (now == null)
			return;
		now.time += step * a.speed;
		while (now.events.Count > 0 && now.events.Peek().Key <= now.time)
			Fire(a.gameObject, now.events.Dequeue().Value);
		// A clip with a length is over (a state's loop plays again); a blank one stays at its end.
		if (now.events.Count == 0 && now.length > 0)
			playing.Remove(a);
		else
			playing[a] = now;
	}

	/// <summary>
	/// Whether the parameters say that clip starts now; a trigger is taken unless a clip started already.
	/// A parameter never seen had its default (off, 0; an animator on), and the object had none.
	/// </summary>
	static bool Starts(Animator a, Dictionary<string, string> was, string when, bool started)
	{
		string[] p = when.Split('=');
		if (p[0] == "life")
			return false;
		if (p.Length == 1 && when != "" && when != "enabled") {
			if (started || !a.GetBool(when))
				return false;
			a.SetBool(when, false);
			return true;
		}
		bool flag = p.Length == 2 && bool.TryParse(p[1], out _);
		string value = when == "" ? "" : when == "enabled" ? "True" : flag ? a.GetBool(p[0]).ToString() : a.GetInteger(p[0]).ToString();
		if (!was.TryGetValue(when, out string before))
			before = when == "" ? null : when == "enabled" ? "True" : flag ? "False" : "0";
		was[when] = value;
		return before != value && value == (p.Length == 2 ? p[1] : value);
	}

	static Playing Begin(string clip, int life)
	{
		Playing p = new Playing { life = life };
		foreach (string word in clip.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
			if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float time))
				p.length = time;
			else
				p.events.Enqueue(new KeyValuePair<float, string>(p.length, word));
		}
		return p;
	}

	/// <summary>
	/// The clips of the object: by its name (a prefab's copy by the prefab's), then by its scripts'
	/// classes, each before its base class.
	/// </summary>
	static Dictionary<string, string> Clips(GameObject go)
	{
		List<string> owners = new List<string> { go.name.Replace("(Clone)", "") };
		foreach (MonoBehaviour script in go.transform.GetComponents<MonoBehaviour>())
			for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				owners.Add(t.Name);
		Dictionary<string, string> found = new Dictionary<string, string>();
		foreach (string owner in owners)
			for (int i = 0; i < clips.GetLength(0); i++)
				if (clips[i, 0] == owner && !found.ContainsKey(clips[i, 1]))
					found[clips[i, 1]] = clips[i, 2];
		return found;
	}

	/// <summary>
	/// An event: the method of that name on each script of the object that has it, with its argument
	/// after a colon; what it throws is logged and the frame goes on, as in the engine.
	/// </summary>
	static void Fire(GameObject go, string e)
	{
		string[] call = e.Split(':');
		foreach (MonoBehaviour script in go.transform.GetComponents<MonoBehaviour>())
			for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				MethodInfo m = Array.Find(t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic),
					x => x.Name == call[0] && x.GetParameters().Length == call.Length - 1);
				if (m == null)
					continue;
				object[] args = call.Length == 1 ? null : new[] { Argument(m.GetParameters()[0].ParameterType, call[1]) };
				try {
					m.Invoke(script, args);
				}
				catch (TargetInvocationException x) {
					EngineHost.Errors.Add(x.InnerException);
					Console.Error.WriteLine("Exception in " + script + "." + call[0] + " (clip event): " + x.InnerException);
				}
				break;
			}
	}

	static object Argument(Type type, string value)
	{
		return type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}
}

using UnityEngine;

/// <summary>
/// Klasa rozpoczynająca zaklęcia
/// </summary>
public abstract class Spell : MonoBehaviour {

    /// <summary>
    /// Brak typu obrażeń
    /// </summary>
    public const int NO_TYPE = 0;
    /// <summary>
    /// Obrażenia mechaniczne.
    /// </summary>
    public const int MECHANIC_DAMAGE = 1;
    /// <summary>
    /// Obrażenia od ognia.
    /// </summary>
    public const int FIRE_DAMAGE = 2;
    /// <summary>
    /// Obrażenia od wody.
    /// </summary>
    public const int WATER_DAMAGE = 3;
    /// <summary>
    /// Obrażenia od trucizny.
    /// </summary>
    public const int POISON_DAMAGE = 4;

    /// <summary>
    /// Rozpocznij nowe zaklęcie
    /// </summary>
    /// <param name="type">Typ zaklęcia</param>
    /// <param name="sum">Suma czarów w ciągu jednego ruchu czarownika, do celów osiągnięć</param>
    /// <param name="val">Wartość zaklęcia</param>
    /// <param name="value">Siła zaklęcia</param>
	public static void NewSpell(int type, int sum, float val, float value){
		// Serenity runs before every spell type when its star is active.
		if(Wizard.SerennityStar1) Wizard.StartSerenity(val, value);
		// The Oppenheimer achievement records the gem value of every spell.
		_Save.saveData.CurrentGameHistory.SetAchivementValue(GameHistory.ACHI_OPPENHEIMER, sum);
		switch(type){
		case Wizard.FIREBALL:
			FireBall.NewFireBall(val, value, 0.5f, false, 0.31f);
			_Save.saveData.CurrentGameHistory.IncreaseAchivementValue(GameHistory.ACHI_TIM,1);
			break;
		case Wizard.WATERCANON:
			GamePlace.dummy.StartCoroutine(WaterCannon.StartWaterCannon(val, value));
			break;
		case Wizard.WATERSHIELD:
			Water.NewSpell(val);
			break;
		case Wizard.EARTHSPIKE:
			GameObject.Find("EarthSpike").GetComponent<EarthSpikes>().NewEarthSpikesSpell(val, value);
			break;
		case Wizard.LIFEDRAIN:
			GameObject.Find("LifeUp").GetComponent<LifeUp>().WizardLifeUp(val, value);
			break;
		case Wizard.SWORDCUT:
			GamePlace.dummy.StartCoroutine(SwordCut.Cut(value, (int)val));
			break;
		case Wizard.WINDWAVE:
			Wind.NewWind(val);
			break;
		case Wizard.LIGHTNINGSTRIKE:
			GameObject.Find("Lightning").GetComponent<Lightning>().NewLightningSpell(val, value);
			// A lightning strike's gem value also counts for The Doc achievement.
			_Save.saveData.CurrentGameHistory.SetAchivementValue(GameHistory.ACHI_THE_DOC,sum);
			break;
		case Wizard.FREEZE:
			GameObject.Find ("Freeze").GetComponent<Freeze>().NewFreese(val);
			break;
		case Wizard.POISONING:
			GameObject.Find ("Poison").GetComponent<Poison>().NewPoison(val);
			break;
		case Wizard.SHIELD:
			Wizard.ShieldUp(value);
			break;
		case Wizard.HYPNOSIS:
			GamePlace.dummy.StartCoroutine(Hypnosis.StartHypno(val, value));
			break;
		case Wizard.GUARDIANSPIRIT:
			SummonGuardian.Summon(val, value);
			break;
		case Wizard.MUD:
			Mud.MudSpell(val);
			break;
		case Wizard.PHOENIX:
			// Phoenix and Poison are placed at the current marker position.
			GameObject.Find("Phoenix").GetComponent<Phoenix>().NewPhoenix((int)val, value, GamePlace.MarkerPosition);
			break;
		}
	}
}

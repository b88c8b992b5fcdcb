using UnityEngine;

/// <summary>
/// Klasa wywołująca postać Gwardzisty
/// </summary>
public class SummonGuardian : MonoBehaviour {

	private static bool star1;
	private static bool star2;
	
	/// <summary>
	/// Zwraca <c>true</c> jeśli zaklęcie jest włączone i może się pojawić kolejna postać
	/// </summary>
	/// <value>Zwraca <c>true</c> jeśli zaklęcie jest włączone i może się pojawić kolejna postać</value>
	public static bool Summonable{
		get{
			// This getter also sets the star flags that Summon reads, so it must be checked before
			// summoning.
			star1 = _Save.saveData.CurrentEvolution.upgrades[Wizard.GUARDIANSPIRIT] >= 1;
			star2 = _Save.saveData.CurrentEvolution.upgrades[Wizard.GUARDIANSPIRIT] == 2;
			// Up to 2 living guardians are allowed, or 4 with level 1 or above.
			int max = star1? 4 : 2;
			int count = 0;
			foreach(Person f in GamePlace.friends.GetComponentsInChildren<Person>()){
				if(f.Type == Person.GOLEM_PERSON && f.State != Person.DEATH) count++;
			}
			return count < max;
		}
	}
	
	/// <summary>
	/// Wywołaj postać Gwardzisty
	/// </summary>
	/// <param name="val">Siła zaklęcia</param>
	/// <param name="value">Wartość zaklęcia</param>
	public static void Summon(float val, float value){
		// Stage 3 of the tutorial uses fixed guardian stats, 50 HP and 10 strength.
		bool half = _Save.saveData.CurrentStages.currentStage == 3 && GamePlace.Mode == GameMode.TUTORIAL;
		PersonAbility ability = PersonAbility.GetPersonAbility(Person.GOLEM_PERSON);
		float rate = star2?1.33f:1.0f;
		// val is capped at 35, so HP is (35 + value·0.005)·Magic·0.3 at most, plus 33% with level
		// 2.
		float val2 = Mathf.Min(35, val);
		ability.maxHP = half? 50 : (val2 + value*0.005f)*Wizard.Magic*0.3f*rate;
		ability.instanceHP = ability.maxHP;
		ability.strength = half? 10 : (val2 + value*0.005f)*Wizard.Strength*0.015f*rate;
		Person.StartNewPerson(Person.GOLEM_PERSON, false, GamePlace.LengthToPixel(GamePlace.MarkerPosition)-5, ability);
	}
}

/*
 * Spreads one shared mud layer whose height follows its remaining time, and lowers the public
 * slower factor as the mud rises. All state is static: MudSpell adds time, Fresh spends it, and
 * Restart clears it.
 */
using UnityEngine;

/// <summary>
/// Zaklęcie błota spowalnia wrogów
/// </summary>
public class Mud : Effect {
		
	private static float height;
	private static float seconds;
	public static float slower;
	
	private static bool star1;
	private static bool star2;
		
	private void Start ()
	{
		seconds = 0;
		slower = 1;
	}
	
	/// <summary>
	/// Przywróć stan początkowy błota.
	/// </summary>
	public static void Restart(){
		height = 0;
		seconds = 0;
		slower = 1;
		GameObject.Find ("Mud").GetComponent<Mud>().Alive = false;
	}

    /// <summary>
    /// Rozpocznij czar błota
    /// </summary>
    /// <param name="smallValue">Jego wielkość</param>
	public static void MudSpell(float smallValue){
		star1 = _Save.saveData.CurrentEvolution.upgrades[Wizard.MUD] >= 1;
		star2 = _Save.saveData.CurrentEvolution.upgrades[Wizard.MUD] == 2;
		// SmallValue 5 adds 7 s, or 9.1 s with level 1.
		seconds += smallValue*1.4f*(star1? 1.3f : 1);
		GameObject.Find ("Mud").GetComponent<Mud>().Alive = true;
	}
	
	protected override void Fresh(){
		if(seconds > 0){
			float delta = (float)lastFreshTimeSpan.TotalSeconds;
			seconds = Mathf.Max(seconds - delta, 0);
			float targetHeight = Mathf.Min(Mathf.Sqrt(seconds)*3, 10);
			// Growth is capped at 3 per second but a fall is not. When seconds reaches 0, the
			// height drops to 0 in that same call and the mud is hidden.
			float deltaHeight = Mathf.Min (targetHeight - height, (float)lastFreshTimeSpan.TotalSeconds*3);
			height += deltaHeight;
			if(height == 0) Alive = false;
			transform.localScale = new Vector3(5.5f, height/6, 1);
			float slow = star2?0.4f:0.5f;
			// A height of 4 without level 2 gives 0.5 + 0.5/4 = 0.625; any height at or below 1
			// gives 1.
			slower = slow + (1-slow)/Mathf.Max(1, height);
		}
	}
	
	private bool Alive{
		set{
			GameObject.Find ("Mud").GetComponent<EasySprite_Jelly>().enabled = value;
			GameObject.Find ("Mud").GetComponent<Renderer>().enabled = value;
			GameObject.Find ("MudTop").GetComponent<Renderer>().enabled = value;
			alive = value;
		}
	}
}

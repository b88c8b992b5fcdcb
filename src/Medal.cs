using UnityEngine;

public class Medal : MonoBehaviour {

	/// <summary>
	/// Refreshes the cube's indicators, then restarts the medal in-animation; called by an animation
	/// event.
	/// </summary>
	public void ChangeMedal () {
        // Looks up the cube by name each call; it must exist and carry LevelSelectCube.
        GameObject.Find("Cube").GetComponent<LevelSelectCube>().ChangeMedal();
        GetComponent<Animator>().SetBool("in", true);
	}
}

using UnityEngine;

public class Splash : MonoBehaviour {
	
	/// <summary>
	/// Loads MenuScene through the shared BELNODORObject scene loader.
	/// </summary>
	public void End () {
		BELNODORObject.LoadScene("MenuScene");	
	}
}

using UnityEngine;

public class Loader : MonoBehaviour {

	// Use this for initialization
	void Start () {		
		
		string n = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
		if (n == "MenuLoadScene") {
			BELNODORObject.LoadScene("MenuScene");
		}
		if (n == "GameLoadScene") {
			BELNODORObject.LoadScene("GameScene");
		}
		
		
		// Throws if no TransferTop object or TransferScreen component exists in the scene.
		GameObject.Find ("TransferTop").GetComponent<TransferScreen>().Scale();
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

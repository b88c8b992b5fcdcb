using System.Collections;
using UnityEngine;

/// <summary>
/// The curtain on the object "TransferTop" that covers the screen while scenes change: closed when a
/// scene starts, opened by StartScene, closed again by ExitScreen before the next scene loads.
/// </summary>
public class TransferScreen : MonoBehaviour
{
	/// <summary>
	/// Seconds the closed curtain stays before the next scene loads.
	/// </summary>
	public const float closeTime = 0.5f;

	static TransferScreen Curtain
	{
		get { return GameObject.Find("TransferTop").GetComponent<TransferScreen>(); }
	}

	/// <summary>
	/// Closes the curtain, sized to the screen.
	/// </summary>
	public void StartUp()
	{
		Scale();
		GetComponent<Renderer>().enabled = true;
	}

	/// <summary>
	/// Stretches the curtain over the camera's whole view, whatever the size of its art.
	/// </summary>
	public void Scale()
	{
		Camera cam = Camera.main;
		Vector3 size = GetComponent<Renderer>().bounds.size;
		Vector3 scale = transform.localScale;
		float height = cam.orthographicSize * 2;
		transform.localScale = new Vector3(scale.x * height * cam.aspect / size.x, scale.y * height / size.y, 1);
		transform.localPosition = new Vector3(0, 0, transform.localPosition.z);
	}

	/// <summary>
	/// Opens the curtain on the scene that has set itself up.
	/// </summary>
	public static void StartScene()
	{
		Curtain.GetComponent<Renderer>().enabled = false;
	}

	/// <summary>
	/// Closes the curtain, then loads the scene: MenuScene and GameScene through their loader scenes
	/// (MenuLoadScene, GameLoadScene), other scenes directly.
	/// </summary>
	public static IEnumerator ExitScreen(string scene)
	{
		Curtain.StartUp();
		yield return new WaitForSeconds(closeTime);
		if (scene == "MenuScene" || scene == "GameScene")
			scene = scene.Replace("Scene", "LoadScene");
		BELNODORObject.LoadScene(scene);
	}
}

using UnityEngine;

/// <summary>
/// The information panel of the menu, shown while the settings ask for it.
/// </summary>
public class MobileInfoPanel : MonoBehaviour
{
	void Start()
	{
		FreshPanel();
	}

	public void FreshPanel()
	{
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
			r.enabled = _Save.saveData.showInfo;
	}
}

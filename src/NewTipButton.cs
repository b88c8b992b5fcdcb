/*
 * Button bar whose members all have empty bodies, so tip requests, clicks and button events have
 * no effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewTipButton : ButtonBar {

	void Start () {
	}

	public static void NewTip(int tip) {

	}

	void OnMouseDown() {

	}


	public static void ShowTipsNow(List<int> list)
	{
	}

	public static void Clear() {
		
	}

	public override void ButtonDown (string buttonName, GameObject go)
	{
	}
}

/*
 * Holds one ability's display name and three texts, a price and stat values. The constructors set
 * only the texts and, optionally, range. Everything else keeps its default of 0 or an empty
 * string.
 */
using System;
using UnityEngine;

public class WizardAbility
{
	public String name = string.Empty;
	public String text1 = string.Empty;
	public String text2 = string.Empty;
	public String text3 = string.Empty;
	public int price;
	
	public float maxHP;
	public float strength;
	public float magic;
	public float armor;
	public float range;
	public WizardAbility ()
	{
	}
	public WizardAbility (String name, String text1, String text2, String text3)
	{
		this.name = name;
		this.text1 = text1;
		this.text2 = text2;
		this.text3 = text3;

	}
	public WizardAbility (String name, String text1, String text2, String text3, float range)
	{
		this.name = name;
		this.text1 = text1;
		this.text2 = text2;
		this.text3 = text3;
		this.range = range;
	}
}

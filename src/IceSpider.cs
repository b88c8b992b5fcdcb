/*
 * A spider whose every attack also freezes its opponent, or else the wizard, for 5 s.
 */
using UnityEngine;


internal class IceSpider : Person
{
	public override float AtackOponent()
	{
		if (oponent != null)
		{
			Freeze.FreesePerson(oponent, 5f);
		}
		else if (wizardIsOponent)
		{
			Freeze.FreeseWizard(5f);
		}
		return base.AtackOponent();
	}
}

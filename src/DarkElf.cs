/// <summary>
/// Archer that regenerates 7.5% of max HP per second while alive.
/// </summary>
public class DarkElf : Archer  {

	protected override void TimeLast(double seconds) {
		base.TimeLast (seconds);

		if (actualHP > 0)
			actualHP += (float)seconds * ability.maxHP * 0.075f;
	}
}

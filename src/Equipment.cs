/// <summary>
/// What the wizard wears or carries; each kind has items 0-9 with levels 0-4.
/// </summary>
public enum Equipment
{
	Clothe,
	Stave,
	Weapon
}

/// <summary>
/// Which value of an equipment item Points gives.
/// </summary>
public enum Property
{
	Price
}

/// <summary>
/// Description of one upgrade (Evolution.getUpgrade): its texts, the stage it opens on (1-based)
/// and how many stars it takes.
/// </summary>
public class Upgrade
{
	public string Name;
	public string Picture;
	public string Txt1;
	public string Txt2;
	public string Txt3;
	public int minStage;
	public int maxValue = 2;

	public Upgrade()
	{
	}

	public Upgrade(string name, string picture, string txt1, string txt2, string txt3, int minStage, int maxValue = 2)
	{
		Name = name;
		Picture = picture;
		Txt1 = txt1;
		Txt2 = txt2;
		Txt3 = txt3;
		this.minStage = minStage;
		this.maxValue = maxValue;
	}
}

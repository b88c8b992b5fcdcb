/// <summary>
/// Holds one achievement's progress and texts; it counts as unlocked once currentPoint reaches
/// minimumPoint.
/// </summary>
public class Achivement
{
    public Achivement(int minimum, int currentPoint, string name,
        string text1, string text2, string text3, string shortText1, string shortText2)
    {
        this.currentPoint = currentPoint;
        minimumPoint = minimum;
        this.name = name;
        this.text1 = text1;
        this.text2 = text2;
        this.text3 = text3;
        this.shortText1 = shortText1;
        this.shortText2 = shortText2;
    }

    /// <summary>
    /// This is computed on every read, so raising currentPoint is enough. With minimumPoint 10, a
    /// currentPoint of 10 unlocks it.
    /// </summary>
    public bool unlocked
    {
        get { return currentPoint >= minimumPoint; }
    }


    public int currentPoint;

    public int minimumPoint;

    public string name;
    public string text1;
    public string text2;
    public string text3;
    public string shortText1;
    public string shortText2;

    /// <summary>
    /// The constructor does not set this, so it stays null until assigned.
    /// </summary>
    public string picture;
}

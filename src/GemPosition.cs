/// <summary>
/// A cell of the gem board. (0,0) holds no gem, so it also ends lists of positions.
/// </summary>
public struct GemPosition
{
	public int x;
	public int y;
	public GemPosition(int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	public bool Equals(int x, int y)
	{
		return this.x == x && this.y == y;
	}
}

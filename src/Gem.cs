using UnityEngine;

/// <summary>
/// One triangle of the gem board (Gem1..Gem40) or of GemFrame's wraparound pools (AuxUpGem1..20,
/// AuxDownGem1..20). It shows its type and value and turns the player's mouse into GemFrame's
/// Drag, Slide and Drop; a press and release without movement is a click that sends the gem to
/// the gem table. Positions are screen pixels with y counted down, as in GemFrame.positionArray.
/// </summary>
public class Gem : BELNODORObject {

	/// <summary>
	/// Axis of the current drag: 1 along the row, 2 along the slope from bottom left to top right,
	/// 3 along the slope from bottom right to top left (GemFrame.Drag).
	/// </summary>
	public int dragAxis;
	public Collider2D pCollider;
	public Vector2 virtualPos;

	private GemInfo info;
	private bool orientationUp;
	private Vector2 beginPos;

	private bool pressed;
	private bool moved;
	private bool dragging;
	private Vector3 mouseBegin;

	public bool OrientationUp { get { return orientationUp; } }
	public int Type { get { return info.type; } }
	public int Value { get { return info.value; } set { setParams(info.type, value, orientationUp); } }
	public GemInfo gemInfo { get { return info; } }

	void Awake ()
	{
		pCollider = GetComponent<Collider2D>();
		// The value sits on the inner child, the one GemFrame scales and animates as
		// GetComponentsInChildren<Transform>()[1].
		transform.Find("GemValue").GetComponent<TextMesh>();
		if (transform.parent == null)
		{
			// A gem the scene did not place is put in its cell of the frame: one triangle side is
			// a quarter of the frame's height, and board row r holds the columns 3-r..9+r.
			float side = 0.25f;
			transform.parent = GameObject.Find("GemFrame").transform;
			transform.localScale = new Vector3(side,side,1);
			int n;
			if (name.StartsWith("Gem") && int.TryParse(name.Substring(3), out n))
			{
				int row = n<8 ? 0 : n<17 ? 1 : n<28 ? 2 : 3;
				int column = 3-row + n-(row==0 ? 1 : row==1 ? 8 : row==2 ? 17 : 28);
				transform.localPosition = new Vector3((column-6)*side/2,-(row+0.5f)*side*Mathf.Sqrt(0.75f),0);
			}
		}
	}

	/// <summary>
	/// Takes the type, value and orientation and shows them: the triangle's sprite (named like
	/// "Gem3Up" in the sheet GemFrame.GetSprite searches) and the value on the inner child.
	/// </summary>
	public void setParams(int type, int value, bool orientationUp)
	{
		info = new GemInfo(type, value);
		this.orientationUp = orientationUp;
		GetComponentsInChildren<SpriteRenderer>()[0].sprite = GemFrame.GetSprite("Gem"+type+(orientationUp ? "Up" : "Down"));
		GetComponentInChildren<TextMesh>().text = value.ToString();
	}

	public void GoToVirtualPos()
	{
		Rect rect = getScreenSpace();
		setScreenSpace(virtualPos.x,virtualPos.y,rect.width,rect.height);
	}

	/// <summary>
	/// Called by GemFrame.Drag on every gem of the line and of the pools: remembers where the
	/// drag starts.
	/// </summary>
	public void SetBegin()
	{
		beginPos = virtualPos;
	}

	/// <summary>
	/// Follows the pointer: the drag's offset (x, y) from the gem's place when the drag began.
	/// </summary>
	public void Slide(float x, float y, int axis)
	{
		virtualPos = new Vector2(beginPos.x+x,beginPos.y+y);
		autoScale(GemFrame.getHidden(virtualPos.x,virtualPos.y,orientationUp),axis);
	}

	/// <summary>
	/// Moves the gem to virtualPos and shrinks it by GemFrame.getHidden's factor, so that gems
	/// pushed over the frame's edge fade out (0 or less hides it).
	/// </summary>
	public void autoScale(float scale, int axis)
	{
		GoToVirtualPos();
		scale = Mathf.Max(0,scale);
		GetComponentsInChildren<Transform>()[1].localScale = new Vector3(scale,scale,1);
	}

	void OnMouseDown ()
	{
		// A busy frame (a line sliding, a join or a dialog: GemFrame.Disable's shadow) takes no
		// input.
		pressed = !GemFrame.sliding && !GameObject.Find("DialogShadow").GetComponent<BoxCollider2D>().enabled;
		moved = false;
		dragging = false;
		mouseBegin = Input.mousePosition;
	}

	void OnMouseDrag ()
	{
		// Screen y counts up, the frame's y counts down.
		float x = Input.mousePosition.x-mouseBegin.x;
		float y = mouseBegin.y-Input.mousePosition.y;
		// Less than a tenth of a half-pitch is no movement (GemFrame.Slide's flick threshold).
		moved = moved || Mathf.Sqrt(x*x+y*y) > GemFrame.distanceHorizontalPix/10;
		if (!pressed || !moved)
			return;
		if (!dragging)
		{
			// The click lesson of a tutorial lets no line move.
			if (GemFrame.tutorialClickEnable)
				return;
			// Within 30 degrees of the row it is the row; otherwise the slope the pointer follows.
			dragAxis = Mathf.Abs(y)*Mathf.Sqrt(3) < Mathf.Abs(x) ? 1 : (x<0) != (y<0) ? 2 : 3;
			dragging = true;
			GemFrame.Drag(this);
		}
		// The offset along the axis only: a unit step of axis 2 goes up right, of axis 3 up left.
		float axisX = dragAxis == 1 ? 1 : dragAxis == 2 ? 0.5f : -0.5f;
		float axisY = dragAxis == 1 ? 0 : -Mathf.Sqrt(0.75f);
		float along = x*axisX+y*axisY;
		GemFrame.Slide(along*axisX,along*axisY,dragAxis);
	}

	void OnMouseUp ()
	{
		if (dragging)
			GemFrame.Drop(dragAxis);
		// A click: not in a slide lesson, only the gem a click lesson points at, never a locked gem.
		else if (pressed && !moved && !GemFrame.tutorialSlideEnable && (!GemFrame.tutorialClickEnable || Equals(GemFrame.clickableGem))
			&& GetComponentsInChildren<GemLock>().Length == 0)
			GemTable.AddGem(this);
		pressed = false;
		dragging = false;
	}
}

/*
 * Runs the triangular 40-tile board. It maps the scene's tile objects into a 4-row grid, fills and
 * reveals them, and turns a drag along a row or one of two diagonals into a shift of whole tiles.
 * Drag builds the line and the off-board helper chains, Slide moves them with the pointer within
 * tutorial and lock limits, Drop swaps tiles between the line and the helper pools, and Update
 * eases the line onto its slots. After each move checkJoin looks for matching triangles and starts
 * JoinCoroutin, which merges them, refills the neighbours through NewGem and checks again. All
 * state is static, and Disable/Enable keep a nesting count that holds the dialog shadow's collider
 * on while moves, joins or waves run; every frame the tutorial hand and arrow are redrawn.
 */
using UnityEngine;
using System.Collections;

public class GemFrame : BELNODORObject {
	
	/// <summary>
	/// True from Drag until Drop finishes its rearrangement; Drop does nothing when it is false.
	/// </summary>
	public static bool sliding;
	/// <summary>
	/// Nesting count for Disable and Enable. The shadow collider is switched off only when the
	/// count falls back to zero, and checkJoin feeds the help system only while the count is at
	/// most 1.
	/// </summary>
	private static int disable;

	/// <summary>
	/// Set by Drag and cleared once a drag has lasted 250 ms. While it is set, Slide turns a small
	/// flick into a one-step move.
	/// </summary>
	private static bool quickSlide;
	private static System.DateTime DragTime;
	
	/// <summary>
	/// Screen-space column step: half the distance between two same-orientation cells of a row. One
	/// move step (two cells) is twice this along every axis, because a diagonal step of (1, √3)
	/// times this also has length 2.
	/// </summary>
	public static float distanceHorizontalPix;
	public static float distanceVerticalPix;
	/// <summary>
	/// Same steps as the Pix pair, but in the tiles' transform.localPosition units, used to place
	/// the tutorial hand and arrows.
	/// </summary>
	public static float distanceHorizontal;
	public static float distanceVertical;
	
	/// <summary>
	/// Two pools of 20 off-board tiles, one per orientation. During a drag, slots 0 to 9 line up
	/// past one end of the line and slots 10 to 19 past the other, so tiles can slide in; Drop
	/// swaps tiles between these pools and the board.
	/// </summary>
	private static Gem[] auxDownGemArray;
	private static Gem[] auxUpGemArray;
	/// <summary>
	/// Board as [row][column]. Rows 0 to 3 hold 7, 9, 11 and 13 tiles, and cells outside that shape
	/// stay null. A cell's orientation follows (row+column)%2.
	/// </summary>
	private static Gem[][] gemArray;
	
	/// <summary>
	/// Scratch copy of the dragged line, used only within Drop.
	/// </summary>
	private static Gem[] temporarilyGems;
	
	/// <summary>
	/// Cells of the line being dragged, in line order, as (row, column). Unused slots hold (0,0),
	/// which can mark "empty" because cell [0][0] never holds a tile.
	/// </summary>
	public static GemPosition[] slideArray;
	
	/// <summary>
	/// Rest screen positions per [row][column].
	/// </summary>
	public static Vector3[][] positionArray;
	
	/// <summary>
	/// Screen size of one tile, taken from cell [3][12]. getHidden fades tiles over this width past
	/// the top and bottom rows.
	/// </summary>
	public static float normalGemWidth;
	public static float normalGemHeight;
	
	private static GameObject joinUpEffect;
	private static GameObject joinDownEffect;
	private static GameObject blackGemEffect;
	private static Gem effectGem;
	
	private static GameObject dialogShadow; // Contains BoxCollider2D on-off

	private static GameObject TutorialArrow;
	private static SpriteRenderer TutorialArrowFor;
	private static SpriteRenderer TutorialArrowMiddle;
	private static SpriteRenderer TutorialArrowEnd;

	private static GameObject TutorialHand;
	private static SpriteRenderer TutorialHandSprite;

	/// <summary>
	/// Signed number of two-cell steps the current drag would shift the line.
	/// </summary>
	private static int distance;
	/// <summary>
	/// Number of real cells in slideArray for the current drag.
	/// </summary>
	private static int length;

	private static SpriteRenderer gemFrameShadow; // Greyout Gems when sliding
	/// <summary>
	/// Last value given to setGemFrameShadowAlpha; Update turns it into the shadow's alpha on the
	/// next frame.
	/// </summary>
	private static float gemFrameShadowA;
	private static bool gemFrameShadowChanged;
	
	private static Sprite[] gemSprites;
	/// <summary>
	/// Static, so the sprite sheet is loaded and sorted once per run even if the frame is
	/// recreated.
	/// </summary>
	private static bool spritesLaded = false;

	/// <summary>
	/// Step limits set by locked tiles on the line, -1 when there are none. maxSlide bounds moves
	/// with negative distance, and minSlide bounds those with positive distance.
	/// </summary>
	private static int maxSlide;
	private static int minSlide;

	/// <summary>
	/// Settle animation after Drop: Update moves the line from its dropped offset to rest over
	/// autoSlideTime seconds.
	/// </summary>
	private static bool autoSlide = false;
	private static int autoSlideAxis;
	private static System.DateTime autoSlideStart;
	private static float autoSlideTime;
	private static float autoSlideDistanceX;
	private static float autoSlideDistanceY;

	/// <summary>
	/// tutorialJoin makes JoinCoroutin show the glow, and tutorialLock blocks every move.
	/// tutorialSlideEnable and tutorialClickEnable choose between the arrow and the hand.
	/// </summary>
	public static bool tutorialJoin;
	public static bool tutorialLock;
	public static bool tutorialSlideEnable;
	public static bool tutorialClickEnable;

	/// <summary>
	/// Arrow end points in local units. The "to" end is where the arrow sprite sits and where the
	/// hand finishes its stroke.
	/// </summary>
	private static float arrowToX;
	private static float arrowToY;
	private static float arrowFromX;
	private static float arrowFromY;
	/// <summary>
	/// Tutorial and help moves, with x as column and y as row (the reverse of slideArray's order).
	/// </summary>
	private static GemPosition arrowMoveFrom;
	private static GemPosition arrowMoveTo;
	private static int arrowMoveAxis;

	public static Gem clickableGem;
	public static Gem moovableGem;

	/// <summary>
	/// Times from GamePlace.GetTime, used to fade the arrow and hand in and out.
	/// </summary>
	private static System.TimeSpan startShowingArrow;
	private static System.TimeSpan endShowingArrow;
	private static System.TimeSpan startTutorialHand;

	/// <summary>
	/// True while a help arrow from setHelpArrow is shown. Slide, NewGem and checkJoin clear it.
	/// </summary>
	private static bool helpSlideEnable;

	/// <summary>
	/// Resets per-scene state and fills gemArray, which SetSize reads, so Start has to run before
	/// SetSize.
	/// </summary>
	void Start () {
		newGemDelegate = null;
		InicilalizeGemArray();
		gemFrameShadow = GameObject.Find ("RuneFrameShadow").GetComponent<SpriteRenderer>();
		
		sliding = false;
		disable = 0;
		gemFrameShadowA = 0f;
		gemFrameShadowChanged = false;
		
		tutorialSlideEnable = false;
		
		// A negative time places the arrow's end far in the past, so updateArrow's half-second
		// fade-out test is false from the start.
		endShowingArrow = new System.TimeSpan(-1,-1,-1);
		
		if (!spritesLaded)
		{
			gemSprites = Resources.LoadAll<Sprite>("BigOne 2");
			// Sorted with the same string CompareTo that GetSprite uses, which its binary search
			// needs.
			System.Array.Sort(gemSprites, delegate(Sprite sprite1, Sprite sprite2) {
                     return sprite1.name.CompareTo(sprite2.name);
                 });
			spritesLaded = true;
		}
	}
	
	// Binary search in sorted sprites' array
	public static Sprite GetSprite(string name)
	{
		// Searches [minIndexR, maxIndexR) while the L pair keeps the previous bounds. The loop
		// stops on a hit, or once a pass no longer narrows the range, and then returns null.
		// Example with names a, b, c when looking for "c": middle 1 moves minR to 1, then middle 2
		// finds it. gemSprites must already be loaded by Start.
		int minIndexR = 0;
		int maxIndexR = gemSprites.Length;
		int minIndexL = 0;
		int maxIndexL = gemSprites.Length*2;
		Sprite result = null;
		
		while (result == null && ((maxIndexL-minIndexL) > (maxIndexR-minIndexR)))
		{
			minIndexL = minIndexR;
			maxIndexL = maxIndexR;
			int middle = (minIndexR+maxIndexR)/2;
			int compareResult = gemSprites[middle].name.CompareTo(name);
			if (compareResult < 0)
			{
				// minR moves to middle, not middle+1. So when one candidate is left and it is too
				// small, the range stops shrinking and the loop ends.
				minIndexR = middle;
			}
			else if (compareResult > 0)
			{
				maxIndexR = middle;
			}
			else
			{
				result = gemSprites[middle];
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// Each call must be matched by one Enable; the collider stays on until all of them are
	/// matched.
	/// </summary>
	public static void Disable()
	{
		disable++;
		
		((BoxCollider2D) dialogShadow.gameObject.GetComponent("BoxCollider2D")).enabled = true;
	}
	
	/// <summary>
	/// Extra calls are harmless because the count never goes below zero. The sum is refreshed only
	/// when the collider is actually switched off.
	/// </summary>
	public static void Enable()
	{
		disable = disable<=1 ? 0 : disable-1;
		if (disable == 0)
		{
			if (((BoxCollider2D) dialogShadow.gameObject.GetComponent("BoxCollider2D")).enabled == true)
			{
				((BoxCollider2D) dialogShadow.gameObject.GetComponent("BoxCollider2D")).enabled = false;
				FreshSummaValueNum();
			}
		}
	}
	
	/// <summary>
	/// Acts only in challenge mode at currentStage 7: it adds the values of every tile on the board
	/// and passes the total to Stage8.SummaGemValue.
	/// </summary>
	public static void FreshSummaValueNum()
	{
		if (_Save.saveData.CurrentStages.currentStage == 7 && GamePlace.Mode == GameMode.CHALLENGE)
		{
			int sum = 0;
			foreach (Gem[] gemArr in gemArray)
			foreach (Gem gem in gemArr)
				if (gem != null)
					sum += gem.gemInfo.value;
			
			Stage8.SummaGemValue(sum);
		}
	}
	
	/// <summary>
	/// Finds the effect, dialog and tutorial objects, fits the frame to the screen, and records
	/// rest positions and step sizes. It reads gemArray, so Start must have run first.
	/// </summary>
	public void SetSize()
	{
		base.Start();
		joinUpEffect = GameObject.Find ("JoinUpEffect");
		joinDownEffect = GameObject.Find ("JoinDownEffect");
		blackGemEffect = GameObject.Find("BlackGemEffect");
		dialogShadow = GameObject.Find("DialogShadow");
		TutorialArrow = GameObject.Find("TutorialArrow");
		TutorialArrowFor = GameObject.Find("TutorialArrowFor").GetComponent<SpriteRenderer>();
		TutorialArrowMiddle = GameObject.Find("TutorialArrowMiddle").GetComponent<SpriteRenderer>();
		TutorialArrowEnd = GameObject.Find("TutorialArrowBack").GetComponent<SpriteRenderer>();
		TutorialHand = GameObject.Find("TutorialHand");
		TutorialHandSprite = GameObject.Find("TutorialHandSprite").GetComponent<SpriteRenderer>();
		joinUpEffect.GetComponent<ParticleSystem>().Stop();
		joinDownEffect.GetComponent<ParticleSystem>().Stop();
		blackGemEffect.GetComponent<ParticleSystem>().Stop();
		
		GamePlace gameplace = GameObject.Find ("Gameplace").GetComponent<GamePlace>();
		Rect screen = gameplace.getScreenSpace();
		Rect frame = getScreenSpace();
		// Centres the frame horizontally. Its height is the screen height minus the gameplace's
		// height plus 2, and its width is scaled by the same factor to keep the frame's aspect
		// ratio.
		setScreenSpace(screenWidth/2f,(screen.height)-2,frame.width*((screenHeight)-(screen.height)+2)/frame.height,(screenHeight)-(screen.height)+2);
		
		//initialilzation
		slideArray = new GemPosition[13];
		// Every line holds at most 13 cells (the longest row), hence the size of these arrays.
		temporarilyGems = new Gem[13];
		positionArray = new Vector3[4][];
		for (int n=0;n<positionArray.Length;n++)
			positionArray[n] = new Vector3[13];
		
		for (int i=0;i<4;i++)
			for (int j=0;j<13;j++)
			{
				if (gemArray[i][j] != null)
				{
					positionArray[i][j].x = gemArray[i][j].getScreenSpace().x;
					// y comes from column 3, which exists in every row, so all cells of a row
					// share one y.
					positionArray[i][j].y = gemArray[i][3].getScreenSpace().y;
				}
			}
			
		// Cells [1][2] and [1][4] have the same orientation and sit two columns apart, so halving
		// gives one column step.
		distanceHorizontalPix = (positionArray[1][4].x-positionArray[1][2].x)/2;
		// Negated row height of equilateral triangles whose side is two column steps: side times
		// √0.75.
		distanceVerticalPix = -(distanceHorizontalPix * Mathf.Sqrt(0.75f)*2);
		distanceHorizontal = gemArray[1][4].transform.localPosition.x - gemArray[1][2].transform.localPosition.x;
		distanceVertical = -(distanceHorizontal * Mathf.Sqrt(0.75f)*2);
		
	} //SetSize
	
	/// <summary>
	/// Returns the board to its starting layout without dealing new tiles. It clears the tutorial
	/// and help flags and the stage delegate, hides every board and pool tile, and moves board
	/// tiles back to their rest positions.
	/// </summary>
	public void Restart()
	{
		sliding = false;
		disable = 0;
		tutorialJoin = false;
		tutorialLock = false;
		tutorialSlideEnable = false;
		tutorialClickEnable = false;
		helpSlideEnable = false;
		newGemDelegate = null;
		TutorialHand.GetComponent<Animator>().SetBool("clicking", false);
		for (int i=0;i<20;i++)
		{
			auxUpGemArray[i].GetComponentsInChildren<SpriteRenderer>()[0].color = new Color(255f,255f,255f,0f);
			auxDownGemArray[i].GetComponentsInChildren<SpriteRenderer>()[0].color = new Color(255f,255f,255f,0f);
		}
		for (int i=0;i<4;i++)
		{
			for (int j=0;j<13;j++)
			{
				if (gemArray[i][j] != null)
				{
					gemArray[i][j].GetComponentsInChildren<SpriteRenderer>()[0].color = new Color(255f,255f,255f,0f);
					float width = gemArray[i][j].getScreenSpace().width;
					float height = gemArray[i][j].getScreenSpace().height;
					gemArray[i][j].setScreenSpace(positionArray[i][j].x,positionArray[i][j].y,width,height);
				}
			}
		}
	} //Restart
	
	/// <summary>
	/// A null matrix deals random tiles through NewGem with firstFill true. Otherwise each cell
	/// copies gemMatrix[row, column], which must then cover every occupied cell.
	/// </summary>
	public void FillGemFrame(GemInfo[,] gemMatrix)
	{
		for (int i=0;i<4;i++)
			for (int j=0;j<13;j++)
				if (gemArray[i][j] != null)
				{
					if (gemMatrix == null)
						NewGem(gemArray[i][j], (((i+j)%2)==1), true, false);
					else
						gemArray[i][j].setParams(gemMatrix[i,j].type, gemMatrix[i,j].value, ((i+j)%2)==1);
					gemArray[i][j].GetComponentsInChildren<SpriteRenderer>()[0].color = new Color(255f,255f,255f,0f);
					// virtualPos is set to the rest position so later slides start from the slot.
					gemArray[i][j].virtualPos = new Vector2(positionArray[i][j].x,positionArray[i][j].y);
					gemArray[i][j].transform.localPosition = new Vector3(gemArray[i][j].transform.localPosition.x,gemArray[i][j].transform.localPosition.y,0);
				}
		// Tiles keep zero alpha until ShowGemsFirst plays their entry animations one by one.
		StartCoroutine(ShowGemsFirst());
	} //FillGemFrame
	
	/// <summary>
	/// x is the column and y the row, so the grid is indexed [y][x].
	/// </summary>
	public static void SetGem(int x, int y, GemInfo gi)
	{
		gemArray[y][x].setParams(gi.type, gi.value, ((x+y)%2)==1);
		gemArray[y][x].GetComponentsInChildren<Animation>()[0].Play("gemWaveRight");
	}// SetGem
	
	/// <summary>
	/// With 40 tiles started 15 ms apart, the entry takes about 0.6 s. After 0.3 s more it resolves
	/// any starting joins, tells the stage, starts training games and refreshes the stage sum.
	/// </summary>
	public IEnumerator ShowGemsFirst()
	{
		for (int i=0;i<4;i++)
		{
			for (int j=0;j<13;j++)
			{
				if (gemArray[i][j] != null)
				{
					gemArray[i][j].GetComponentsInChildren<Animation>()[0].Play("gemin");
					yield return new WaitForSeconds(0.015f);
				}
			}
		}
		yield return new WaitForSeconds(0.3f);
		checkJoin(true);
		Stage.Tutorial(TutorialEvent.GEMS_LOADED, null);
		if (GamePlace.Mode == GameMode.TRAINING)
		{
			GamePlace.StartGame();
		}
		FreshSummaValueNum();
	}
	
	//Faktor, wie gross die Kette aktuell noch angezeigt werden soll
	public static float getHidden(float virtualX, float virtualY,bool orientationUp)
	{
		// Returns 1 inside the board. Past the top or bottom row it falls linearly over one tile
		// width, and past the slanted side edges over one move step. Results below 0 are returned
		// as they are.
		float result = 1;
		// Example: a tile half a tile width beyond row 0's y gives 1 - 0.5 = 0.5.
		if (virtualY<positionArray[0][3].y)
		{
			result = 1-(positionArray[0][3].y-virtualY)/normalGemWidth;
		}
		else if (virtualY>positionArray[3][0].y)
		{
			result = 1-(virtualY-positionArray[3][0].y)/normalGemWidth;
		}
		// The side edges are tested only for tiles not already fading at the top or bottom.
		if (result>0.98)
		{
			float X1,Y1,X2,Y2;
			float X3,Y3,X4,Y4;
			
			// Each side edge is a line through a point near row 0 and a point near row 3, with
			// different points for the two orientations.
			if (orientationUp)
			{
				X1 = positionArray[0][3].x + distanceHorizontalPix;
				Y1 = positionArray[0][3].y + distanceVerticalPix;
				X2 = positionArray[3][0].x;
				Y2 = positionArray[3][0].y;
				
				X3 = positionArray[0][9].x - distanceHorizontalPix;
				Y3 = positionArray[0][9].y + distanceVerticalPix;
				X4 = positionArray[3][12].x;
				Y4 = positionArray[3][12].y;
			}
			else
			{
				X1 = positionArray[0][4].x + 3 * distanceHorizontalPix;
				Y1 = positionArray[0][4].y + 3 * distanceVerticalPix;
				X2 = positionArray[3][1].x - 2 * distanceHorizontalPix;
				Y2 = positionArray[3][1].y - 2 * distanceVerticalPix;
				
				X3 = positionArray[0][8].x - distanceHorizontalPix;
				Y3 = positionArray[0][8].y + distanceVerticalPix;
				X4 = positionArray[3][11].x + 2 * distanceHorizontalPix;
				Y4 = positionArray[3][11].y - 2 * distanceVerticalPix;
			}
			
			// Compares slopes to see whether the point lies beyond the left edge line. The
			// overshoot is the horizontal gap between the point and that line at the point's
			// height, divided by one move step.
			if ((X1-X2)/(Y1-Y2) > (X1-virtualX)/(Y1-virtualY)) 
			    result = 1-(X1-virtualX - (X1-X2)*(Y1-virtualY)/(Y1-Y2))/(distanceHorizontalPix*2);
		    else if ((X3-X4)/(Y3-Y4) < (X3-virtualX)/(Y3-virtualY))
				result = 1-(virtualX-X3 - (X4-X3)*(virtualY-Y3)/(Y4-Y3))/(distanceHorizontalPix*2);
		}
		
		if (result>1)
			return 1;
		return result;
	}
	
	/// <summary>
	/// Set by Drag when moovableGem lies on the dragged line; during a tutorial step, Slide lets
	/// only that line move.
	/// </summary>
	static bool tutorialMoveGoodAxis = true;
	/// <summary>
	/// Prepares a drag of g along g.dragAxis: 1 is g's row, 2 and 3 are the two diagonals. It
	/// collects the line's cells, lines up pool tiles past both ends, readies every tile for Slide,
	/// and works out how far locked tiles let the line move.
	/// </summary>
	public static void Drag (Gem g)
	{
		quickSlide = true;
		DragTime = System.DateTime.Now;
		sliding = true;
		int axis = g.dragAxis;
		int gemColumn=0,gemRow=0;

		// write slideArray and store start (gemColumn,gemRow)
		
		for (int x=0;x<4;x++)
			for (int y=0;y<13;y++)
				if (g.Equals(gemArray[x][y]))
				{
					// Loop variable x runs over rows and y over columns, so the names are swapped.
					// Setting x to 4 ends the outer loop as well.
					gemColumn = y;
					gemRow = x;
					x = 4;
					break;
				}
		
		int count = 0;
		int column;
		
		switch (axis)
		{
			case 1 : //Right
			// A row takes every non-null cell of gemRow in column order.
			for (int n=0;n<13;n++)
				if (gemArray[gemRow][n] != null)
				{
					slideArray[count] = new GemPosition(gemRow,n);
					count++;
				}
			break;
			
			case 2 : //Left
			// Rounding up to even gives the column the diagonal has in row 0. Each row then adds
			// two cells, one column lower per cell, and column-row < 10 drops cells past the
			// high-column edge. Example: g at row 3, column 1 gives 4, so the line is (0,4),
			// (0,3), (1,3), (1,2), (2,2), (2,1), (3,1), (3,0).
			column = gemColumn+gemRow;
			column += column%2;
			for (int row = 0; row<=3; row++)
			{
				if (column-row < 10)
				{
					slideArray[count] = new GemPosition(row,column);
					count++;
				}
				column--;
				if (column-row < 10)
				{
					slideArray[count] = new GemPosition(row,column);
					count++;
				}
			}
			break;
			
			case 3 : //Right
			// Mirror of axis 2. Rounding is down to even (Abs is needed because % of a negative
			// number is negative in C#), columns climb by one per cell, and column+row > 2 drops
			// cells past the low-column edge. Example: g at row 0, column 3 gives 2, so the line
			// is (0,3), (1,3), (1,4), (2,4), (2,5), (3,5), (3,6).
			column = gemColumn-gemRow;
			column -= Mathf.Abs(column%2);
			for (int row = 0; row<=3; row++)
			{
				if (column+row > 2)
				{
					slideArray[count] = new GemPosition(row,column);
					count++;
				}
				column++;
				if (column+row > 2)
				{
					slideArray[count] = new GemPosition(row,column);
					count++;
				}
			}
			break;
		}// switch
		
		// Slots past length are reset to (0,0) so leftovers from a longer earlier line are
		// ignored.
		length = count;
		for (;count<13;count++)
			slideArray[count] = new GemPosition(0,0);
		
		// set beginning scale of the back gems
		for (int n = 0; n < 13; n++)
			if ((slideArray[n].x + slideArray[n].y != 0) && gemArray[slideArray[n].x][slideArray[n].y].GetComponentsInChildren<Animation>()[0].isPlaying)
				gemArray[slideArray[n].x][slideArray[n].y].GetComponentsInChildren<Transform>()[1].localScale = new Vector3(1,1,1);
		
		// Create Helpgems, which build the wraparound effect if Gems are dragged over the frames boundaries.
		// Find out wich its start position will be.
		float startUpX = 0;
		float startUpY = 0;
		float startDownX = 0;
		float startDownY = 0;
		float endUpX = 0;
		float endUpY = 0;
		float endDownX = 0;
		float endDownY = 0;
		float distanceUpX = 0;
		float distanceUpY = 0;
		switch (axis)
		{
		// For a row, the helpers continue beyond each end at one slot pitch per tile. The start
		// and end cells depend on the row's length, for example 4−gemRow and 9+gemRow.
		case 1: //Rechts
			distanceUpX = -(distanceHorizontalPix*2);
			distanceUpY = 0;
			startUpX = positionArray[gemRow][9+gemRow].x;
			startUpY = positionArray[gemRow][9+gemRow].y;
			startDownX = positionArray[gemRow][8+gemRow].x;
			startDownY = positionArray[gemRow][8+gemRow].y;
			endUpX = positionArray[gemRow][3-gemRow].x;
			endUpY = positionArray[gemRow][3-gemRow].y;
			endDownX = positionArray[gemRow][4-gemRow].x;
			endDownY = positionArray[gemRow][4-gemRow].y;
			break;
		case 2:	//schräg rechts oben nach links unten
			distanceUpX = distanceHorizontalPix;
			distanceUpY = distanceVerticalPix;
			// aJ numbers the diagonals by row plus column. aJ 7 is the line made of cell [3][12]
			// alone, whose helper chains start at that cell itself.
			int aJ = ((gemColumn+gemRow-1) / 2);
			if (aJ==7)
			{
				startUpX = positionArray[3][12].x;
				startUpY = positionArray[3][12].y;
				startDownX = positionArray[3][12].x + distanceHorizontalPix;
				startDownY = positionArray[3][12].y;
				endUpX = positionArray[3][12].x;
				endUpY = positionArray[3][12].y;
				endDownX = positionArray[3][12].x;
				endDownY = positionArray[3][12].y - distanceVerticalPix;
			}
			else
			{
				// Example: g at row 3, column 1 gives aJ 1. The start positions are then [3][0]
				// and [3][1] and the end positions [0][3] and [0][4], the cells at the line's two
				// ends.
				startUpX = positionArray[3][(aJ-1)*2].x;
				startUpY = positionArray[3][(aJ-1)*2].y;
				startDownX = positionArray[3][(aJ-1)*2+1].x;
				startDownY = positionArray[3][(aJ-1)*2+1].y;
				if (aJ<=3)
				{
					endUpX = positionArray[0][aJ*2+1].x;
					endUpY = positionArray[0][aJ*2+1].y;
					endDownX = positionArray[0][aJ*2+2].x;
					endDownY = positionArray[0][aJ*2+2].y;
				}
				else
				{
					endUpX = positionArray[aJ-4][aJ+5].x;
					endUpY = positionArray[aJ-4][aJ+5].y;
					endDownX = positionArray[aJ-3][aJ+5].x;
					endDownY = positionArray[aJ-3][aJ+5].y;
				}
			}
			break;
		case 3:	//schräg links oben nach rechts unten
			distanceUpX = -distanceHorizontalPix;
			distanceUpY = distanceVerticalPix;
			// bJ numbers the diagonals by column minus row. bJ 1 is the line made of cell [3][0]
			// alone.
			int bJ = (gemColumn-gemRow+6)/2;
			if (bJ==1)
			{
				startUpX = positionArray[3][0].x;
				startUpY = positionArray[3][0].y;
				startDownX = positionArray[3][0].x - distanceHorizontalPix;
				startDownY = positionArray[3][0].y;
				endUpX = positionArray[3][0].x;
				endUpY = positionArray[3][0].y;
				endDownX = positionArray[3][0].x;
				endDownY = positionArray[3][0].y - distanceVerticalPix;
			}
			else
			{
				startUpX = positionArray[3][(bJ-1)*2].x;
				startUpY = positionArray[3][(bJ-1)*2].y;
				startDownX = positionArray[3][(bJ-1)*2-1].x;
				startDownY = positionArray[3][(bJ-1)*2-1].y;
				if (bJ>4)
				{
					endUpX = positionArray[0][bJ*2-5].x;
					endUpY = positionArray[0][bJ*2-5].y;
					endDownX = positionArray[0][bJ*2-6].x;
					endDownY = positionArray[0][bJ*2-6].y;
				}
				else
				{
					endUpX = positionArray[4-bJ][bJ-1].x;
					endUpY = positionArray[4-bJ][bJ-1].y;
					endDownX = positionArray[5-bJ][bJ-1].x;
					endDownY = positionArray[5-bJ][bJ-1].y;
				}
			}
			break;
		}
		
		
		// Chains of ten per orientation, one move step apart: slots 0 to 9 step outward past the
		// end positions, and slots 10 to 19 past the start positions. Each gets a new tile from
		// NewGem.
		for (int n=0;n<10;n++)
		{
			auxUpGemArray[n].GetComponentsInChildren<Transform>()[1].localScale = new Vector3(1,1,1);
			auxUpGemArray[n].virtualPos.x = endUpX + (n+1)*distanceUpX;
			auxUpGemArray[n].virtualPos.y = endUpY + (n+1)*distanceUpY;
			auxUpGemArray[n].GoToVirtualPos();
			NewGem(auxUpGemArray[n],true,false,false);
			
			auxDownGemArray[n].GetComponentsInChildren<Transform>()[1].localScale = new Vector3(1,1,1);
			auxDownGemArray[n].virtualPos.x = endDownX + (n+1)*distanceUpX;
			auxDownGemArray[n].virtualPos.y = endDownY + (n+1)*distanceUpY;
			auxDownGemArray[n].GoToVirtualPos();
			NewGem(auxDownGemArray[n],false,false,false);
		}
		
		for (int n=10;n<20;n++)
		{
			auxUpGemArray[n].GetComponentsInChildren<Transform>()[1].localScale = new Vector3(1,1,1);
			auxUpGemArray[n].virtualPos.x = startUpX - (n-9)*distanceUpX;
			auxUpGemArray[n].virtualPos.y = startUpY - (n-9)*distanceUpY;
			auxUpGemArray[n].GoToVirtualPos();
			NewGem(auxUpGemArray[n],true,false,false);
			
			auxDownGemArray[n].GetComponentsInChildren<Transform>()[1].localScale = new Vector3(1,1,1);
			auxDownGemArray[n].virtualPos.x = startDownX - (n-9)*distanceUpX;
			auxDownGemArray[n].virtualPos.y = startDownY - (n-9)*distanceUpY;
			auxDownGemArray[n].GoToVirtualPos();
			NewGem(auxDownGemArray[n],false,false,false);
		}
		
		// prepare gems for sldiing
		tutorialMoveGoodAxis = false;
		for (int n=0;n<=12;n++)
		{
			if (slideArray[n].x !=0 || slideArray[n].y != 0)
			{
				gemArray[slideArray[n].x][slideArray[n].y].SetBegin();
				if (!tutorialMoveGoodAxis && gemArray[slideArray[n].x][slideArray[n].y].Equals(moovableGem))
				{
					tutorialMoveGoodAxis = true;
				}
			}
		}
		for (int n=0;n<20;n++)
		{
			auxDownGemArray[n].SetBegin();
			auxUpGemArray[n].SetBegin();
		}
		
		// find maximum number of slots we can move the frame
		maxSlide = -1;
		minSlide = -1;
		for (int p = 0; p < length; p++) {
			if (slideArray[p].x !=0 || slideArray[p].y != 0)
				if (GemLock.IsLocked(slideArray[p].x,slideArray[p].y)) {
					maxSlide = maxSlide<0 ? p/2 : maxSlide;
					minSlide = (length-p-1)/2;
				}
		}
		
	} // Drag
	
	// Called every Drag()
	public static void Slide (float x, float y, int axis)
	{
		// Any drag ends the help arrow; updateArrow fades it out over the next half second.
		if (helpSlideEnable)
		{
			endShowingArrow = GamePlace.GetTime();
			helpSlideEnable = false;
		}
		
		bool doMove = true;
		if (tutorialSlideEnable)
		{
			if (tutorialMoveGoodAxis)
			{
				// In a tutorial step the drag's x is clamped to the span between the arrow's start
				// and target plus some slack, and y is scaled with it so the drag keeps its
				// direction. A row gets double slack because its step has twice the horizontal
				// extent of a diagonal step.
				float slack = distanceHorizontalPix/2-1;
				float fromX = positionArray[arrowMoveFrom.y][arrowMoveFrom.x].x;
				float toX = positionArray[arrowMoveTo.y][arrowMoveTo.x].x;
				float minX, maxX;
				
				if (arrowMoveAxis == axis)
				{
					if (axis == 1)
					{
						minX = fromX < toX ? -2*slack : toX-fromX-2*slack;
						maxX = fromX > toX ? 2*slack : toX-fromX+2*slack;
					}
					else
					{
						minX = fromX < toX ? -slack : toX-fromX-slack;
						maxX = fromX > toX ? slack : toX-fromX+slack;
					}
				}
				else
				{
					// On any other axis, the line may only wiggle by the slack around its start.
					if (axis == 1)
					{
						minX = -2*slack;
						maxX = 2*slack;
					}
					else
					{
						minX = -slack;
						maxX = slack;
					}
				}
				
				float ratio = 1;
				// Example: minX -10 and x -20 give ratio 0.5, which halves both x and y.
				if (x<minX)
				{
					ratio = minX/x;
				}
				else if (x>maxX)
				{
					ratio = maxX/x;
				}
				x *= ratio;
				y *= ratio;
			}
			else
			{
				doMove = false;
			}
		}
		else if (tutorialLock)
		{
			doMove = false;
		}
		
		
		if (!doMove)
		{
			x = 0;
			y = 0;
		}
		
		
		bool inverseDir = (((x<0)^(axis==2))); // Left? inverted on the second diagonal
		float realDistance = Mathf.Sqrt(x*x+y*y);
		// One step is 2·distanceHorizontalPix along every axis, so this counts steps; a drag of
		// 1.4 steps rounds to distance ±1.
		float slideSteps = realDistance/(distanceHorizontalPix*2);
		distance = ((int)Mathf.Round(slideSteps))*(inverseDir ? -1 : 1);
		
		// With locks, the drag may overshoot the allowed steps by only 0.15 of a step. Example:
		// max 2 and a 3-step drag are scaled back to 2.15 steps, and distance becomes ±2.
		if (maxSlide >= 0 || minSlide >= 0)
		{
			// 100 stands for "no limit" in a direction without a lock.
			int max = inverseDir ? (maxSlide>=0) ? maxSlide : 100 : (minSlide>=0) ? minSlide : 100;
			if (slideSteps > max+0.15f) {
				x *= (max+0.15f)/slideSteps;
				y *= (max+0.15f)/slideSteps;
				distance = max*(inverseDir ? -1 : 1);
			}
		}
		
			// Every line tile and every pool tile receives the same offset, so pool tiles slide
			// into view as line tiles slide out.
			for (int n=0;n<13;n++)
				if (slideArray[n].x != 0 || slideArray[n].y != 0)
				    gemArray[slideArray[n].x][slideArray[n].y].Slide(x,y,axis);
			for (int n=0;n<20;n++)
			{
				auxDownGemArray[n].Slide(x,y,axis);
				auxUpGemArray[n].Slide(x,y,axis);
			}
			
			//moving it with speed, not only until last exact position
			if (!tutorialSlideEnable && quickSlide)
			{
				// Once 250 ms have passed, quickSlide stays false for the rest of this drag.
				// Before that, a flick longer than a tenth of a column step counts as one step,
				// unless a lock sits right at that end (limit 0).
				quickSlide = (System.DateTime.Now-DragTime).TotalMilliseconds < 250;
				if (quickSlide && distance == 0 && realDistance > distanceHorizontalPix/10)
				{
					if (inverseDir)
					{
						if (maxSlide != 0) distance = -1;
					}
					else
					{
						if (minSlide != 0) distance = 1;
					}
				}
			}
	} //Slide
	
	/// <summary>
	/// Commits the drag. It rotates tiles along the line by distance steps of two cells, fills the
	/// freed cells from the helper pools, returns pushed-out tiles to the pools, starts the settle
	/// animation and looks for joins.
	/// </summary>
	public static void Drop (int axis)
	{
		// The tutorial start cell moves by the same number of steps in (column, row) terms: a step
		// is two columns on a row, and one column plus one row on a diagonal.
		if (tutorialSlideEnable)
		{
			int x = 0;
			int y = 0;
			switch (axis)
			{
				case 1 : //Right
					x = distance*2;
					break;
				case 2 : //Left
					x = -distance;
					y = distance;
					break;
				case 3 : //Right
					x = distance;
					y = distance;
					break;
			}
			arrowMoveFrom.x += x;
			arrowMoveFrom.y += y;
		}
		
		if (sliding)
		{
			// Balanced by the Enable in Update when the settle animation finishes.
			Disable();
			// Together with slot parity, this picks which pool supplies each freed cell, since
			// consecutive line cells alternate orientation.
			bool firstEven = ((slideArray[0].x + slideArray[0].y % 2) == 0);
			
			GemPosition[] oldPositions = new GemPosition[13];
			
			for (int n=0;n<13;n++)
			{
				if (n < length)
				{
					temporarilyGems[n] = gemArray[slideArray[n].x][slideArray[n].y];
					oldPositions[n] = new GemPosition(slideArray[n].x,slideArray[n].y);
				}
				else
					temporarilyGems[n] = null;
			}
			
			//move visible gems
			if (distance>0)
			{
				// Example with length 9 and distance 1: slots 0 to 6 move to 2 to 8, and the tiles
				// from 7 and 8 stay in temporarilyGems. Locks move with their tiles through
				// GemLock.ChangePos.
				for (int n=length-Mathf.Abs(distance)*2-1;n>=0;n--)
				{
					int x = slideArray[n+distance*2].x;
					int y = slideArray[n+distance*2].y;
					gemArray[x][y] = temporarilyGems[n];
					temporarilyGems[n] = null;
					GemLock.ChangePos(oldPositions[n].x,oldPositions[n].y, new GemPosition(x,y));
				}
			}
			else
			{
				// For zero or negative distance, slot n takes the tile from slot n+2|distance|;
				// with distance 0 every tile goes back to its own slot.
				for (int n=0;n<length-Mathf.Abs(distance)*2;n++)
				{
					int x = slideArray[n].x;
					int y = slideArray[n].y;
					gemArray[x][y] = temporarilyGems[n+-distance*2];
					temporarilyGems[n+-distance*2] = null;
					GemLock.ChangePos(oldPositions[n+-distance*2].x,oldPositions[n+-distance*2].y, new GemPosition(x,y));
				}
			}
			
			
			//move invisible gems
			for (int n=0;n<Mathf.Abs(distance*2) && n < length;n++)
			{
				// Freed slots at the start of the line take pool slots distance-1 down to 0. With
				// distance 2, line slot 0 gets pool slot 1 and line slot 2 gets pool slot 0, the
				// one nearest the line.
				if (distance>0)
				{
					if ((firstEven^((n%2)==0)))
					{
						gemArray[slideArray[n].x][slideArray[n].y] = auxUpGemArray[distance-n/2-1];
						auxUpGemArray[distance-n/2-1] = null;
					}
					else
					{
						gemArray[slideArray[n].x][slideArray[n].y] = auxDownGemArray[distance-n/2-1];
						auxDownGemArray[distance-n/2-1] = null;
					}
				}
				else
				{
					// For negative distance, the freed slots are at the far end of the line and
					// take pool slots from 10 upward. The extra term on length's parity measures
					// the choice from the last cell rather than the first.
					if ((firstEven^((n%2)==0))^((length%2)==0))
					{
						gemArray[slideArray[length-n-1].x][slideArray[length-n-1].y] = auxUpGemArray[10+(-distance*2-n-1)/2];
						auxUpGemArray[10+(-distance*2-n-1)/2] = null;
					}
					else
					{
						gemArray[slideArray[length-n-1].x][slideArray[length-n-1].y] = auxDownGemArray[10+(-distance*2-n-1)/2];
						auxDownGemArray[10+(-distance*2-n-1)/2] = null;
					}
				}
			}
			
			// Each tile pushed off the line goes into the first empty slot of the pool matching
			// its orientation; setting m to 20 stops the search after one placement.
			for (int n=0;n<13;n++)
			{
				//temporarilyGems to aux
				if (temporarilyGems[n] != null)
				{
					bool up = temporarilyGems[n].OrientationUp;
					for (int m=0;m<20;m++)
					{
						if (up)
						{
							if (auxUpGemArray[m] == null)
							{
								auxUpGemArray[m] = temporarilyGems[n];
								temporarilyGems[n] = null;
								m=20;
							}
						}
						else
						{
							if (auxDownGemArray[m] == null)
							{
								auxDownGemArray[m] = temporarilyGems[n];
								temporarilyGems[n] = null;
								m=20;
							}
						}
					}
				}
			}
			
			// AutoSlide reads the tile now in slot 0, so it must follow the rearrangement above.
			AutoSlide(axis);
			
			checkJoin(true);
			
			sliding = false;
		}
	} //Drop
	
	/// <summary>
	/// The settle offset is how far the tile now in slot 0 sits from its rest position. Update
	/// applies that same offset to the whole line and shrinks it to zero. Duration is 0.25 s per
	/// move step of offset, so half a step settles in 0.125 s.
	/// </summary>
	private static void AutoSlide(int axis)
	{
		autoSlide = true;
		autoSlideAxis = axis;
		autoSlideStart = System.DateTime.Now;
		
		autoSlideDistanceX = gemArray[slideArray[0].x][slideArray[0].y].virtualPos.x-positionArray[slideArray[0].x][slideArray[0].y].x;
		autoSlideDistanceY = gemArray[slideArray[0].x][slideArray[0].y].virtualPos.y-positionArray[slideArray[0].x][slideArray[0].y].y;
		float distanceRatio = (Mathf.Sqrt(autoSlideDistanceX*autoSlideDistanceX+autoSlideDistanceY*autoSlideDistanceY))/(2*distanceHorizontalPix);
		autoSlideTime = 0.25f*distanceRatio;
	}
	
	/// <summary>
	/// Types 7, 8 and 9 match any type in the join checks.
	/// </summary>
	private static bool IsUniversal(int n)
	{
		return (n == 7) || (n == 8) || (n == 9);
	}
	
	/// <summary>
	/// Scans row by row for the first cell that completes a join and starts JoinCoroutin on it,
	/// passing first on so the coroutine can skip its opening delay. Neighbours outside the grid or
	/// null throw and are swallowed, so such cells simply never match. Afterwards it hands a
	/// snapshot of the board to the help system.
	/// </summary>
	public static void checkJoin (bool first)
	{
		int type;
		bool found = false;
		for (int x=0;x<4 && !found;x++)
		{
			for (int y=0;y<13;y++)
			{
				if (!found)
				{
					try
					{
						//Up check
						if (x!=0)
						{
							// A triangle of three cells around the middle [x][y-1] (that is
							// [x-1][y-1], [x][y-2] and [x][y]) matches when each pair is equal or
							// has a universal member, none is locked, and [x][y] is not type 6.
							// Only a middle of type 10, 11 or 12 then joins.
							if ((gemArray[x-1][y-1].Type == gemArray[x][y-2].Type) || IsUniversal(gemArray[x-1][y-1].Type) || IsUniversal(gemArray[x][y-2].Type))
							if ((gemArray[x][y-2].Type == gemArray[x][y].Type) || IsUniversal(gemArray[x][y].Type) || IsUniversal(gemArray[x][y-2].Type))
							if ((gemArray[x][y].Type == gemArray[x-1][y-1].Type) || IsUniversal(gemArray[x-1][y-1].Type) || IsUniversal(gemArray[x][y].Type))
							if (!GemLock.IsLocked(x-1,y-1) && !GemLock.IsLocked(x,y-2) && !GemLock.IsLocked(x,y) && gemArray[x][y].Type != 6)
							{
								// Type 10 keeps its type and gains 3, up to 13; reaching 13 makes
								// JoinCoroutin set off Wave.
								if (gemArray[x][y-1].Type == 10)
								{
									int alterType = 10;
									int alterValue = gemArray[x][y-1].Value+3;
									alterValue = Mathf.Min(13,alterValue);
									dialogShadow.GetComponent<MonoBehaviour>().StartCoroutine(JoinCoroutin(alterType, x, y-1, alterValue, first));
									found = true;
								}
								if (gemArray[x][y-1].Type == 11)
								{
									// Types 11 and 12 take 1 plus the three outer values, at most
									// 25, and the type of the first non-universal cell among
									// [x][y], [x][y-2] and [x-1][y-1]. Example: outer values 3, 4
									// and 5 give 13.
									int alterValue = Mathf.Min(25,1+gemArray[x-1][y-1].Value+gemArray[x][y-2].Value+gemArray[x][y].Value);
									int alterType = IsUniversal(gemArray[x][y].Type) ?
										(IsUniversal(gemArray[x][y-2].Type) ?
											gemArray[x-1][y-1].Type : gemArray[x][y-2].Type) : gemArray[x][y].Type;
									dialogShadow.GetComponent<MonoBehaviour>().StartCoroutine(JoinCoroutin(alterType, x, y-1, alterValue, first));
									found = true;
									Wolf.StartWolf();
								}
								if (gemArray[x][y-1].Type == 12)
								{
									int alterValue = Mathf.Min(25,1+gemArray[x-1][y-1].Value+gemArray[x][y-2].Value+gemArray[x][y].Value);
									int alterType = IsUniversal(gemArray[x][y].Type) ?
										(IsUniversal(gemArray[x][y-2].Type) ?
											gemArray[x-1][y-1].Type : gemArray[x][y-2].Type) : gemArray[x][y].Type;
									dialogShadow.GetComponent<MonoBehaviour>().StartCoroutine(JoinCoroutin(alterType, x, y-1, alterValue, first));
									found = true;
									GamePlace.dummy.StartCoroutine(Transformation.Transform(1, 0.5f));
								}
							}
						}
					}
					catch (System.IndexOutOfRangeException) {}
					catch (System.NullReferenceException) {}
				
					//Check Same
					type = is3InRow(x,y);
					if (type != 0)
					{
						if (gemArray[x][y].OrientationUp && x!=0 && gemArray[x][y-1].Type != 10)
						{
							if (gemArray[x-1][y-1].Type == type || IsUniversal(gemArray[x-1][y-1].Type) || IsUniversal(type))
							if (!GemLock.IsLocked(x,y-2) && !GemLock.IsLocked(x-1,y-1) && !GemLock.IsLocked(x,y))
							{
								// The joined value is the sum of all four, capped at 25; for
								// example 4+4+6+20 gives 25.
								int value = gemArray[x-1][y-1].Value + gemArray[x][y-2].Value + gemArray[x][y-1].Value + gemArray[x][y].Value;
								value = Mathf.Min(25,value);
								// The result type is the first non-universal type in the order
								// [x-1][y-1], [x][y-2], [x][y-1], [x][y]. If all four are
								// universal, the result is a random simple type worth 25.
								int alterType = gemArray[x-1][y-1].Type;
								if (IsUniversal(alterType))
								{
									alterType = gemArray[x][y-2].Type;
									if (IsUniversal(alterType))
									{
										alterType = gemArray[x][y-1].Type;
										if (IsUniversal(alterType))
										{
											alterType = gemArray[x][y].Type;
											if (IsUniversal(alterType))
											{
												value = 25;
												alterType = SimpleGem;
												found = true;
											}
										}
									}
								}
								
								// A result of type 10 or 6 never starts a join here.
								if (alterType!=10 && alterType!=6)
								{
									dialogShadow.GetComponent<MonoBehaviour>().StartCoroutine(JoinCoroutin(alterType, x, y-1, value, first));
									found = true;
								}
							}
						}
						else if (!gemArray[x][y].OrientationUp && x!=3)
						{
							// Mirror of the up case with the fourth cell in row x+1; row 3 is the
							// last row, hence x != 3.
							if (gemArray[x+1][y-1].Type == type || IsUniversal(gemArray[x+1][y-1].Type) || IsUniversal(type))
							if (!GemLock.IsLocked(x,y-2) && !GemLock.IsLocked(x+1,y-1) && !GemLock.IsLocked(x,y))
							{
								int value = gemArray[x+1][y-1].Value + gemArray[x][y-2].Value + gemArray[x][y-1].Value + gemArray[x][y].Value;
								value = Mathf.Min(25,value);
								int alterType = gemArray[x+1][y-1].Type;
								if (IsUniversal(alterType))
								{
									alterType = gemArray[x][y-2].Type;
									if (IsUniversal(alterType))
									{
										alterType = gemArray[x][y-1].Type;
										if (IsUniversal(alterType))
										{
											alterType = gemArray[x][y].Type;
											if (IsUniversal(alterType))
											{
												value = 25;
												alterType = SimpleGem;
												found = true;
											}
										}
									}
								}
								
								if (alterType!=10 && alterType!=6)
								{
									dialogShadow.GetComponent<MonoBehaviour>().StartCoroutine(JoinCoroutin(alterType, x, y-1, value, first));
									found = true;
								}
							}
						}
					}
				}
			}
		}
		
		// Empty cells become GemInfo(0,0) so the help system gets a full 4×13 board.
		GemInfo[,] board = new GemInfo[4,13];
		for (int i=0;i<4;i++)
			for (int j=0;j<13;j++)
				if (gemArray[i][j] != null)
					board[i,j] = gemArray[i][j].gemInfo;
				else
					board[i,j] = new GemInfo(0,0);
		// From Drop, whose own Disable leaves the count at 1, a join started in this pass has
		// already run its Disable, because Unity runs a started coroutine up to its first yield at
		// once. The count is then 2, so no hint is computed for a board about to change.
		if (disable <= 1)
			HelpSystem.NewGemOrder(board);
		helpSlideEnable = false;
	}//checkJoin
	
	/// <summary>
	/// Returns the type shared by [i][j-2], [i][j-1] and [i][j], letting universal cells stand for
	/// any type, or 0. A middle of type 10 returns 10 only when both ends have the same type.
	/// </summary>
	private static int is3InRow(int i, int j)
	{
		try
		{
			if (j-2 >= 0 && gemArray[i][j-2] != null)
			{
				if (gemArray[i][j-1].Type == 10)
				{
					if (gemArray[i][j-2].Type == gemArray[i][j].Type)
						return 10;
					return 0;
				}
				else
				{
					//Check Triangle Same Color
					int type = gemArray[i][j].Type;
					// When both [i][j] and [i][j-1] are universal, the type of [i][j-2] is
					// returned without further checks, so it may itself be universal.
					if (IsUniversal(type))
					{
						type = gemArray[i][j-1].Type;
						if (IsUniversal(type))
						{
							type = gemArray[i][j-2].Type;
							return type;
						}
					}
					// Example: types 2, 8, 2 for [i][j-2], [i][j-1], [i][j] return 2, since 8 is
					// universal.
					if (gemArray[i][j-1].Type == type || IsUniversal(gemArray[i][j-1].Type))
					if (gemArray[i][j-2].Type == type  || IsUniversal(gemArray[i][j-2].Type))
					return type;
				}
			}
		}
		catch (System.IndexOutOfRangeException) {}
		catch (System.NullReferenceException) {}
		return 0;
	}//is3InRow
	
	/// <summary>
	/// True if any board tile has this type; null cells are skipped through the caught exception.
	/// </summary>
	public static bool IsGemOnField (int type)
	{
		bool result = false;
		for (int x=0;x<4 && !result;x++)
			for (int y=0;y<13 && !result;y++)
				try
				{
					if (gemArray[x][y].Type == type)
						result = true;
				}
				catch (System.IndexOutOfRangeException) {}
				catch (System.NullReferenceException) {}
		return result;
	}//IsGemOnField
	
	/// <summary>
	/// A stage may replace the random tile generator through newGemDelegate. Start and Restart reset it to
	/// null.
	/// </summary>
	public delegate GemInfo NewGemDelegate (bool up, bool firstFill, bool joinOrSelect);
	
	// made public to be accessed from Stages
	public static NewGemDelegate newGemDelegate;
	
	/// <summary>
	/// Gives g a new type and value for orientation up. With a stage delegate set, the delegate
	/// decides. Otherwise n is rolled in [0, 100) against cumulative percent chances. Types 10 to
	/// 12 can appear only on down tiles during a join or select, at twice their base chance.
	/// </summary>
	public static void NewGem (Gem g, bool up, bool firstFill, bool joinOrSelect)
	{
		// A new tile changes the board, so any help arrow on screen is retired.
		if (helpSlideEnable)
		{
			endShowingArrow = GamePlace.GetTime();
			helpSlideEnable = false;
		}
		
		if (newGemDelegate == null)
		{
			// Types 7 to 12 are off in challenge mode except at currentStage 8; type 6 is always
			// possible.
			bool specialGemsIsOn = GamePlace.Mode != GameMode.CHALLENGE || _Save.saveData.CurrentStages.currentStage == 8;
		
			float university =  specialGemsIsOn ? Evolution.SpecilGemProbability(7) : 0;
			float clinic =      specialGemsIsOn ? Evolution.SpecilGemProbability(8) : 0;
			float mensa =       specialGemsIsOn ? Evolution.SpecilGemProbability(9) : 0;
			float wolf =        Evolution.SpecilGemProbability(6);
			
			float joinGemDefFactor = (!up && specialGemsIsOn && joinOrSelect) ? 2 : 0;
			float cherry =      Evolution.SpecilGemProbability(10) * joinGemDefFactor;
			float wolfkind =    Evolution.SpecilGemProbability(11) * joinGemDefFactor;
			float transform =   Evolution.SpecilGemProbability(12) * joinGemDefFactor;
			
			GemInfo gemInfo;
			
			float n = UnityEngine.Random.Range(0f,100f);
			// Example: with chances 2, 1 and 1 for types 7, 8 and 9, n = 2.5 falls into the second
			// band and gives type 8 with value 4.
			if (n < university) gemInfo = new GemInfo(7,1);
			else if (n < university+clinic) gemInfo = new GemInfo(8,4);
			else if (n < university+clinic+mensa) gemInfo = new GemInfo(9,7);
			else if (n < university+clinic+mensa+wolf) gemInfo = new GemInfo(6,1);
			else if (n < university+clinic+mensa+wolf+cherry) gemInfo = new GemInfo(10,1);
			else if (n < university+clinic+mensa+wolf+cherry+wolfkind) gemInfo = new GemInfo(11,1);
			else if (n < university+clinic+mensa+wolf+cherry+wolfkind+transform) gemInfo = new GemInfo(12,1);
			else gemInfo = new GemInfo(SimpleGem,1);
			
			g.setParams(gemInfo.type, gemInfo.value, up);
		}
		else
		{
			GemInfo gemInfo = newGemDelegate(up, firstFill, joinOrSelect);
			g.setParams(gemInfo.type, gemInfo.value, up);
		}
	}
	
	/// <summary>
	/// Each read rolls a new random type. int Random.Range excludes its upper bound, so this yields
	/// 1 to 4 at currentStage 0 and 1 to 5 otherwise. In challenge mode, stage 3 rerolls Water and
	/// stage 6 rerolls Earth by reading the property again until another type comes up.
	/// </summary>
	public static int SimpleGem {
		get {
			int colorNumber = _Save.saveData.CurrentStages.currentStage == 0 ? 5 : 6;
			       
			int gemType = Random.Range(1, colorNumber);
			
			if (GamePlace.Mode == GameMode.CHALLENGE)
			{
				if ((_Save.saveData.CurrentStages.currentStage == 3 && gemType == GemInfo.Types.Water) || 
					(_Save.saveData.CurrentStages.currentStage == 6 && gemType == GemInfo.Types.Earth))
					gemType = SimpleGem;
			}
			return gemType;
		}
	}
	
	
	/// <summary>
	/// Plays the join centred on [line][column]: removes its lock, animates the three neighbours
	/// into the centre, sets the centre to type and value, and deals new tiles to the neighbours
	/// through NewGem. Unless a black wave starts, it then checks for follow-up joins. Its Disable
	/// is released by its own closing Enable, or by Wave's second Enable when Wave takes over.
	/// </summary>
	private static IEnumerator JoinCoroutin(int type, int line, int column, int value, bool first)
	{
		HelpSystem.Join();
		Disable(); //Kein Dialog anzeigen

		if (!first)
			yield return new WaitForSeconds(0.2f);

		// In the tutorial, the joining triangle glows for 1.5 s before anything moves.
		if (tutorialJoin)
		{
			yield return new WaitForSeconds(0.25f);
			bool up = ((line+column) % 2 == 0);
			GameObject.Find("TutorialTriangleGlowing").transform.localPosition = (gemArray[line][column].transform.localPosition+new Vector3(0,0,-2.5f));
			GameObject.Find("TutorialTriangleGlowing").GetComponent<Animation>().Play("tutorialJoinGlowe"+(up ? "" : "down"));
			yield return new WaitForSeconds(1.25f);
		}

		GemLock.Delete(line,column);

		GameObject.Find("JoinSound").GetComponent<AudioSource>().Play();
		
		// With even row+column the neighbours lie in row line-1 and in the same row; otherwise in
		// row line+1. Neighbours differ in parity from the centre, so passing (line+column)%2==0
		// as up gives each its own orientation.
		if ((line+column) %2 == 0)
		{
			gemArray[line-1][column].GetComponentsInChildren<Animation>()[0].Play("triangleupmidle");
			gemArray[line][column-1].GetComponentsInChildren<Animation>()[0].Play("triangleupleft");
			gemArray[line][column].GetComponentsInChildren<Animation>()[0].Play("triangleupcenter");
			gemArray[line][column+1].GetComponentsInChildren<Animation>()[0].Play("triangleupright");
			dialogShadow.GetComponent<MonoBehaviour>().StartCoroutine(StartJoinEffect(gemArray[line][column],true));
			
			yield return new WaitForSeconds(0.2f);
			// After the 0.2 s wait, the centre takes the joined type and value and keeps its
			// orientation.
			gemArray[line][column].setParams(type,value,(((line+column)%2)==1));
			NewGem (gemArray[line][column-1], (((line+column)%2)==0), false,true);
			NewGem (gemArray[line][column+1], (((line+column)%2)==0), false,true);
			NewGem (gemArray[line-1][column], (((line+column)%2)==0), false,true);
			
			gemArray[line-1][column].GetComponentsInChildren<Transform>()[1].localPosition = new Vector3(0.88f,-0.78f,0f);
			gemArray[line][column-1].GetComponentsInChildren<Transform>()[1].localPosition = new Vector3(0.88f,-0.78f,0f);
			gemArray[line][column+1].GetComponentsInChildren<Transform>()[1].localPosition = new Vector3(0.88f,-0.78f,0f);

			gemArray[line-1][column].GetComponentsInChildren<Animation>()[0].GetComponent<Animation>()["gemin"].speed = 1.8f;
			gemArray[line][column-1].GetComponentsInChildren<Animation>()[0].GetComponent<Animation>()["gemin"].speed = 1.8f;
			gemArray[line][column+1].GetComponentsInChildren<Animation>()[0].GetComponent<Animation>()["gemin"].speed = 1.8f;
			
			gemArray[line-1][column].GetComponentsInChildren<Animation>()[0].Play("gemin");
			gemArray[line][column-1].GetComponentsInChildren<Animation>()[0].Play("gemin");
			gemArray[line][column+1].GetComponentsInChildren<Animation>()[0].Play("gemin");

			gemArray[line-1][column].GetComponentsInChildren<Animation>()[0].GetComponent<Animation>()["gemin"].speed = 1;
			gemArray[line][column-1].GetComponentsInChildren<Animation>()[0].GetComponent<Animation>()["gemin"].speed = 1;
			gemArray[line][column+1].GetComponentsInChildren<Animation>()[0].GetComponent<Animation>()["gemin"].speed = 1;
			
			// Stopping the centre's animation can leave its child posed mid-clip, so rotation,
			// scale and offset are reset by hand.
			gemArray[line][column].GetComponentsInChildren<Animation>()[0].Stop();
			gemArray[line][column].GetComponentsInChildren<Transform>()[1].rotation = Quaternion.identity;
			gemArray[line][column].GetComponentsInChildren<Transform>()[1].localScale = new Vector3(1f,1f,1f);
			gemArray[line][column].GetComponentsInChildren<Transform>()[1].localPosition = new Vector3(0.88f,-0.78f,0f);
		}
		else
		{
			gemArray[line][column-1].GetComponentsInChildren<Animation>()[0].Play("triangledownleft");
			gemArray[line][column].GetComponentsInChildren<Animation>()[0].Play("triangledowncenter");
			gemArray[line][column+1].GetComponentsInChildren<Animation>()[0].Play("triangledownright");
			gemArray[line+1][column].GetComponentsInChildren<Animation>()[0].Play("triangledownmidle");
			dialogShadow.GetComponent<MonoBehaviour>().StartCoroutine(StartJoinEffect(gemArray[line][column],false));
			
			yield return new WaitForSeconds(0.2f);
			gemArray[line][column].setParams(type,value,(((line+column)%2)==1));
			NewGem (gemArray[line][column-1], (((line+column)%2)==0), false, true);
			NewGem (gemArray[line][column+1], (((line+column)%2)==0), false,true);
			NewGem (gemArray[line+1][column], (((line+column)%2)==0), false,true);
			
			gemArray[line][column-1].GetComponentsInChildren<Transform>()[1].localPosition = new Vector3(0.88f,-0.78f,0f);
			gemArray[line][column+1].GetComponentsInChildren<Transform>()[1].localPosition = new Vector3(0.88f,-0.78f,0f);
			gemArray[line+1][column].GetComponentsInChildren<Transform>()[1].localPosition = new Vector3(0.88f,-0.78f,0f);

			gemArray[line][column-1].GetComponentsInChildren<Animation>()[0].Play("gemin");
			gemArray[line][column+1].GetComponentsInChildren<Animation>()[0].Play("gemin");
			gemArray[line+1][column].GetComponentsInChildren<Animation>()[0].Play("gemin");

			gemArray[line][column].GetComponentsInChildren<Animation>()[0].Stop();
			gemArray[line][column].GetComponentsInChildren<Transform>()[1].rotation = Quaternion.identity;
			gemArray[line][column].GetComponentsInChildren<Transform>()[1].localScale = new Vector3(1f,1f,1f);
			gemArray[line][column].GetComponentsInChildren<Transform>()[1].localPosition = new Vector3(0.88f,-0.78f,0f);
		}
		
		// A type 10 tile reaching 13 sets off the particle effect and Wave instead of a follow-up
		// check. Wave runs that check and the Enable calls itself when it ends.
		if (type == 10 && value == 13)
		{
			blackGemEffect.transform.position = gemArray[line][column].transform.position;
			blackGemEffect.GetComponent<ParticleSystem>().Play();
			
			GameObject.Find("Dummy").GetComponent<MonoBehaviour>().StartCoroutine(Wave(line,column,true));
		}
		else
		{
			yield return new WaitForSeconds(0.15f);
			// Follow-up joins (first false) wait 0.2 s before animating, so cascades play one
			// after another.
			checkJoin(false);
			Enable();
		}
		
		Stage.Tutorial(TutorialEvent.JOIN_DONE, new GemInfo(type, value));
		
		
	} //JoinCoroutin
	
	/// <summary>
	/// Spreads outward from [line][column] ring by ring by Manhattan distance, starting at distance
	/// 2 and pausing 70 ms per ring. It affects tiles of types up to GemInfo.Types.Earth. Without
	/// goodBumm each such tile is set back to value 1; with goodBumm each has a 1-in-5 chance to
	/// gain 3, 6 or 9, capped at 25. The two closing Enable calls match this Disable and the one
	/// JoinCoroutin left open.
	/// </summary>
	public static IEnumerator Wave(int line, int column,bool goodBumm)
	{
		Disable();
		
		GameObject.Find("BlackExp").GetComponent<AudioSource>().Play();
		
		// The upper bound grows with distance from column 6 and from row 0. For a centre at row 3,
		// column 0 it runs rings 2 to 12, which reaches both far corners at distance 12.
		for (int ring = 2;ring<Mathf.Abs(column-6)+10-line;ring++)
		{
			for (int x=0;x<13;x++)
			{
				for (int y=0;y<5;y++)
				{
					if (Mathf.Abs(line-y)+Mathf.Abs(column-x) == ring)
					{
						try
						{
							bool success = true;
							// Adding 1 minus the current value brings the tile to exactly 1.
							int value = -gemArray[y][x].Value+1;
							Animation innerGemAnim = gemArray[y][x].GetComponentInChildren<Animation>();
							if (!innerGemAnim.isPlaying)
							{
								innerGemAnim.Play("gemWaveRight");
							}
							if (goodBumm)
							{
								success = Random.Range(0,5) == 0;
								// The int cast applies to the random float in [1.5, 4), so the
								// gain is 3, 6 or 9.
								value = (int)Random.Range(1.5f,4f)*3;
							}
							if (success && gemArray[y][x].Type <= GemInfo.Types.Earth)
							{
								if (goodBumm)
								{
									// Example: a tile worth 20 that draws 9 gains only 5.
									value = gemArray[y][x].Value+value>25 ? 25-gemArray[y][x].Value : value;
								}
								dialogShadow.GetComponent<MonoBehaviour>().StartCoroutine(PlusGemValue(y,x,value));
							}
						}
						catch (System.Exception){}
					}
				}
				
			}
			yield return new WaitForSeconds(0.07f);
		}
		
		yield return new WaitForSeconds(0.05f);
		FreshSummaValueNum();
		checkJoin(false);
		Enable();
		Enable();
	}
	
	private static IEnumerator PlusGemValue(int line, int column, int plus)
	{
		// The change lands 0.15 s after the ring is reached.
		yield return new WaitForSeconds(0.15f);
		gemArray[line][column].Value += plus;
	}
	
	/// <summary>
	/// Keeps the particle effect on the gem while it plays, polling every 0.1 s. effectGem is
	/// shared, so a later join moves any running effect to its own gem.
	/// </summary>
	private static IEnumerator StartJoinEffect (Gem gem, bool up)
	{
		effectGem = gem;
		
		if (up)
		{
			joinUpEffect.transform.position = effectGem.transform.position;
			joinUpEffect.GetComponent<ParticleSystem>().Play();
			while (joinUpEffect.GetComponent<ParticleSystem>().isPlaying)
			{
				joinUpEffect.transform.position = effectGem.transform.position;
				
				yield return new WaitForSeconds(0.1f);
			}
		}
		else
		{
			joinDownEffect.transform.position = effectGem.transform.position;
			joinDownEffect.GetComponent<ParticleSystem>().Play();
			while (joinDownEffect.GetComponent<ParticleSystem>().isPlaying)
			{
				joinDownEffect.transform.position = effectGem.transform.position;
				
				yield return new WaitForSeconds(0.1f);
			}
		}
		yield return new WaitForSeconds(0.01f);
	}
	
	
	/// <summary>
	/// Binds the scene objects Gem1 to Gem40 and the 40 pool tiles to fixed cells and slots. It
	/// then takes the standard tile size from cell [3][12] and sets every board tile to zero alpha.
	/// </summary>
	private void InicilalizeGemArray()
	{
		auxDownGemArray = new Gem[20];
		auxUpGemArray = new Gem[20];
		gemArray = new Gem[4][];
		for (int n=0;n<gemArray.Length;n++)
			gemArray[n] = new Gem[13];
		
		//2.reihe
		gemArray[0][3] = GameObject.Find ("Gem1").GetComponent<Gem>();
		gemArray[0][4] = GameObject.Find ("Gem2").GetComponent<Gem>();
		gemArray[0][5] = GameObject.Find ("Gem3").GetComponent<Gem>();
		gemArray[0][6] = GameObject.Find ("Gem4").GetComponent<Gem>();
		gemArray[0][7] = GameObject.Find ("Gem5").GetComponent<Gem>();
		gemArray[0][8] = GameObject.Find ("Gem6").GetComponent<Gem>();
		gemArray[0][9] = GameObject.Find ("Gem7").GetComponent<Gem>();
		
		//1.reihe
		gemArray[1][2] = GameObject.Find ("Gem8").GetComponent<Gem>();
		gemArray[1][3] = GameObject.Find ("Gem9").GetComponent<Gem>();
		gemArray[1][4] = GameObject.Find ("Gem10").GetComponent<Gem>();
		gemArray[1][5] = GameObject.Find ("Gem11").GetComponent<Gem>();
		gemArray[1][6] = GameObject.Find ("Gem12").GetComponent<Gem>();
		gemArray[1][7] = GameObject.Find ("Gem13").GetComponent<Gem>();
		gemArray[1][8] = GameObject.Find ("Gem14").GetComponent<Gem>();
		gemArray[1][9] = GameObject.Find ("Gem15").GetComponent<Gem>();
		gemArray[1][10] = GameObject.Find ("Gem16").GetComponent<Gem>();
		
		//0.reihe
		gemArray[2][1] = GameObject.Find ("Gem17").GetComponent<Gem>();
		gemArray[2][2] = GameObject.Find ("Gem18").GetComponent<Gem>();
		gemArray[2][3] = GameObject.Find ("Gem19").GetComponent<Gem>();
		gemArray[2][4] = GameObject.Find ("Gem20").GetComponent<Gem>();
		gemArray[2][5] = GameObject.Find ("Gem21").GetComponent<Gem>();
		gemArray[2][6] = GameObject.Find ("Gem22").GetComponent<Gem>();
		gemArray[2][7] = GameObject.Find ("Gem23").GetComponent<Gem>();
		gemArray[2][8] = GameObject.Find ("Gem24").GetComponent<Gem>();
		gemArray[2][9] = GameObject.Find ("Gem25").GetComponent<Gem>();
		gemArray[2][10] = GameObject.Find ("Gem26").GetComponent<Gem>();
		gemArray[2][11] = GameObject.Find ("Gem27").GetComponent<Gem>();
		
		//-1.reihe
		gemArray[3][0] = GameObject.Find ("Gem28").GetComponent<Gem>();
		gemArray[3][1] = GameObject.Find ("Gem29").GetComponent<Gem>();
		gemArray[3][2] = GameObject.Find ("Gem30").GetComponent<Gem>();
		gemArray[3][3] = GameObject.Find ("Gem31").GetComponent<Gem>();
		gemArray[3][4] = GameObject.Find ("Gem32").GetComponent<Gem>();
		gemArray[3][5] = GameObject.Find ("Gem33").GetComponent<Gem>();
		gemArray[3][6] = GameObject.Find ("Gem34").GetComponent<Gem>();
		gemArray[3][7] = GameObject.Find ("Gem35").GetComponent<Gem>();
		gemArray[3][8] = GameObject.Find ("Gem36").GetComponent<Gem>();
		gemArray[3][9] = GameObject.Find ("Gem37").GetComponent<Gem>();
		gemArray[3][10] = GameObject.Find ("Gem38").GetComponent<Gem>();
		gemArray[3][11] = GameObject.Find ("Gem39").GetComponent<Gem>();
		gemArray[3][12] = GameObject.Find ("Gem40").GetComponent<Gem>();
		
		
		//Hilfsgems vorbereiten und initialisieren
		auxDownGemArray[0] = GameObject.Find ("AuxDownGem1").GetComponent<Gem>();
		auxDownGemArray[1] = GameObject.Find ("AuxDownGem2").GetComponent<Gem>();
		auxDownGemArray[2] = GameObject.Find ("AuxDownGem3").GetComponent<Gem>();
		auxDownGemArray[3] = GameObject.Find ("AuxDownGem4").GetComponent<Gem>();
		auxDownGemArray[4] = GameObject.Find ("AuxDownGem5").GetComponent<Gem>();
		auxDownGemArray[5] = GameObject.Find ("AuxDownGem6").GetComponent<Gem>();
		auxDownGemArray[6] = GameObject.Find ("AuxDownGem7").GetComponent<Gem>();
		auxDownGemArray[7] = GameObject.Find ("AuxDownGem8").GetComponent<Gem>();
		auxDownGemArray[8] = GameObject.Find ("AuxDownGem9").GetComponent<Gem>();
		auxDownGemArray[9] = GameObject.Find ("AuxDownGem10").GetComponent<Gem>();
		auxDownGemArray[10] = GameObject.Find ("AuxDownGem11").GetComponent<Gem>();
		auxDownGemArray[11] = GameObject.Find ("AuxDownGem12").GetComponent<Gem>();
		auxDownGemArray[12] = GameObject.Find ("AuxDownGem13").GetComponent<Gem>();
		auxDownGemArray[13] = GameObject.Find ("AuxDownGem14").GetComponent<Gem>();
		auxDownGemArray[14] = GameObject.Find ("AuxDownGem15").GetComponent<Gem>();
		auxDownGemArray[15] = GameObject.Find ("AuxDownGem16").GetComponent<Gem>();
		auxDownGemArray[16] = GameObject.Find ("AuxDownGem17").GetComponent<Gem>();
		auxDownGemArray[17] = GameObject.Find ("AuxDownGem18").GetComponent<Gem>();
		auxDownGemArray[18] = GameObject.Find ("AuxDownGem19").GetComponent<Gem>();
		auxDownGemArray[19] = GameObject.Find ("AuxDownGem20").GetComponent<Gem>();
		
		auxUpGemArray[0] = GameObject.Find ("AuxUpGem1").GetComponent<Gem>();
		auxUpGemArray[1] = GameObject.Find ("AuxUpGem2").GetComponent<Gem>();
		auxUpGemArray[2] = GameObject.Find ("AuxUpGem3").GetComponent<Gem>();
		auxUpGemArray[3] = GameObject.Find ("AuxUpGem4").GetComponent<Gem>();
		auxUpGemArray[4] = GameObject.Find ("AuxUpGem5").GetComponent<Gem>();
		auxUpGemArray[5] = GameObject.Find ("AuxUpGem6").GetComponent<Gem>();
		auxUpGemArray[6] = GameObject.Find ("AuxUpGem7").GetComponent<Gem>();
		auxUpGemArray[7] = GameObject.Find ("AuxUpGem8").GetComponent<Gem>();
		auxUpGemArray[8] = GameObject.Find ("AuxUpGem9").GetComponent<Gem>();
		auxUpGemArray[9] = GameObject.Find ("AuxUpGem10").GetComponent<Gem>();
		auxUpGemArray[10] = GameObject.Find ("AuxUpGem11").GetComponent<Gem>();
		auxUpGemArray[11] = GameObject.Find ("AuxUpGem12").GetComponent<Gem>();
		auxUpGemArray[12] = GameObject.Find ("AuxUpGem13").GetComponent<Gem>();
		auxUpGemArray[13] = GameObject.Find ("AuxUpGem14").GetComponent<Gem>();
		auxUpGemArray[14] = GameObject.Find ("AuxUpGem15").GetComponent<Gem>();
		auxUpGemArray[15] = GameObject.Find ("AuxUpGem16").GetComponent<Gem>();
		auxUpGemArray[16] = GameObject.Find ("AuxUpGem17").GetComponent<Gem>();
		auxUpGemArray[17] = GameObject.Find ("AuxUpGem18").GetComponent<Gem>();
		auxUpGemArray[18] = GameObject.Find ("AuxUpGem19").GetComponent<Gem>();
		auxUpGemArray[19] = GameObject.Find ("AuxUpGem20").GetComponent<Gem>();
		
		
		Rect gemSize = gemArray[3][12].getScreenSpace();
		normalGemWidth = gemSize.width;
		normalGemHeight = gemSize.height;
		
		for (int n=0;n<4;n++)
			for (int m=0;m<13;m++)
				if (gemArray[n][m] != null)
				{
					gemArray[n][m].GetComponentsInChildren<SpriteRenderer>()[0].color = new Color(255f,255f,255f,0f);
				}
					
	}//InicilalizeGemArray
	
	/// <summary>
	/// Only records the value; Update applies it on its next frame.
	/// </summary>
	public static void setGemFrameShadowAlpha(float a)
	{
		gemFrameShadowA = a;
		gemFrameShadowChanged = true;
	}// setGemFrameShadowAlpha
	
	/// <summary>
	/// Locks one random tile that has value 1, a type from Fire to Earth, is not on the current
	/// drag line and is not yet locked; nothing happens when no tile qualifies. Errors are logged
	/// and shown through MessageText instead of thrown.
	/// </summary>
	public static void NewLock(int timer)
	{
		try
		{
			// generate list of candidate gems...
			System.Collections.Generic.List<GemPosition> gems = new System.Collections.Generic.List<GemPosition>();
			for (int x = 0; x < gemArray.Length; x++)
			{
				for (int y = 0; y < gemArray[x].Length; y++)
				{
					Gem g = gemArray[x][y];
					bool onSlideLine = false;
					// Failures while scanning slideArray are ignored and leave the cell a
					// candidate.
					try {
					foreach (GemPosition gp in slideArray)
						if (gp.Equals(x, y)) { onSlideLine = true; break; }
					} catch (System.Exception) {}
					if (!onSlideLine && !GemLock.IsLocked(x, y) && g != null && g.Value == 1 &&
						g.Type >= GemInfo.Types.Fire && g.Type <= GemInfo.Types.Earth)
						gems.Add(new GemPosition(x, y));
				}
			}
			// lock one of it...
			if (gems.Count > 0)
			{
				// int Random.Range excludes the maximum, so any result is a valid index.
				int index = UnityEngine.Random.Range(0, gems.Count);
				GemPosition gemPos = gems[index];
				Gem gem = gemArray[gemPos.x][gemPos.y];
				GemLock.NewLock(gem, gemPos, timer);
			}
		}
		catch (System.Exception e)
		{
			Debug.Log(e.Message);
			Debug.Log(e.StackTrace);
			MessageText.Write(e.Message);
			MessageText.Write(e.StackTrace);
		}
	}
	
	/// <summary>
	/// Each frame it applies a pending shadow alpha, steps the settle animation, then updates the
	/// arrow, the hand and the help system.
	/// </summary>
	void Update ()
	{
		if (gemFrameShadowChanged)
		{
			// The shadow is fully shown for values from 0.25 to 0.75 and fades linearly to 0 at 0
			// and at 1; for example 0.9 gives 2 - 1.6 = 0.4.
			float a = 2 - Mathf.Abs(gemFrameShadowA -0.5f)*4;
			if (a>1) a = 1;
			gemFrameShadow.color = new Color(1f,1f,1f,a);
			// Hidden entirely at 0.1 or less.
			gemFrameShadow.enabled = (a>0.1);
			
			gemFrameShadowChanged = false;
		}

		if (autoSlide)
		{
			// Progress from 0 to 1, clamped so the last frame lands exactly on rest.
			float t = (float)((System.DateTime.Now-autoSlideStart).TotalSeconds/autoSlideTime);
			t = (t > 1) ? 1 : t;
			
			for (int n=0;n<13;n++)
			{
				// Used slots come first in slideArray, so the first (0,0) ends the line.
				if (slideArray[n].x + slideArray[n].y != 0)
				{
					int y = slideArray[n].y;
					int x = slideArray[n].x;
					gemArray[x][y].virtualPos = new Vector2((positionArray[x][y].x+autoSlideDistanceX*(1-t)),(positionArray[x][y].y+autoSlideDistanceY*(1-t)));
					// Each tile is scaled by getHidden's factor for its current place, so tiles
					// near or past the edges stay faded while settling.
					gemArray[x][y].autoScale(getHidden(gemArray[x][y].virtualPos.x,gemArray[x][y].virtualPos.y,gemArray[x][y].OrientationUp),autoSlideAxis);
				}
				else
					break;
			}

			if (t == 1)
			{
				// Matches the Disable in Drop.
				Enable();

				autoSlide = false;
				for (int n=0;n<13;n++)
				{
					int y = slideArray[n].y;
					int x = slideArray[n].x;
					
					// Unused slots point at the empty cell [0][0], whose null tile is caught here.
					try
					{
						gemArray[x][y].pCollider.enabled = true;
					}catch (System.NullReferenceException) {}
					// Clearing the line also tells NewLock that no drag line is in progress.
					slideArray[n] = new GemPosition(0,0);
				}
				
				// A tutorial step ends once the tile it asked to move stands where the arrow
				// pointed.
				if (tutorialSlideEnable && (moovableGem.transform.localPosition == gemArray[arrowMoveTo.y][arrowMoveTo.x].transform.localPosition))
				{
					tutorialSlideEnable = false;
					Stage.Tutorial(TutorialEvent.GEMS_MOVED_TO_POSITION, null);
				}
			}
		}
		updateArrow();
		HelpSystem.Update();
	}
	
	/// <summary>
	/// Ends both tutorial modes; updateArrow hides the hand on its next frame.
	/// </summary>
	public static void StopTutorial()
	{
		tutorialSlideEnable = false;
		tutorialClickEnable = false;
		TutorialHand.GetComponent<Animator>().SetBool("clicking", false);
	}
	
	/// <summary>
	/// from and to are (column, row). This starts a tutorial slide step: only moovableGem's line
	/// can move (see Slide), the arrow points at to, and its start follows the dragged tile each
	/// frame.
	/// </summary>
	public static void setTutorialArrow(GemPosition from, GemPosition to)
	{
		tutorialSlideEnable = true;
		tutorialClickEnable = false;
		arrowMoveTo = to;
		arrowMoveFrom = from;
		// Same row means axis 1. Otherwise, column and row changing in opposite directions means
		// axis 2, matching the axis-2 diagonals where column falls as row rises; column 4, row 1
		// to column 3, row 2 gives 2.
		arrowMoveAxis = from.y==to.y ? 1 : (from.x<to.x)!=(from.y<to.y) ? 2 : 3;
		moovableGem = gemArray[from.y][from.x];
		// The same offset is used for the hand and both arrow ends, so they line up on a tile.
		arrowToX = gemArray[to.y][to.x].transform.localPosition.x+distanceHorizontal/2;
		arrowToY = gemArray[to.y][to.x].transform.localPosition.y+distanceVertical/4+(gemArray[to.y][to.x].OrientationUp ? -0.1f : 0.1f);
		TutorialHand.GetComponent<Animator>().SetBool("clicking", false);
		startShowingArrow = GamePlace.GetTime();
	}
	
	/// <summary>
	/// Starts a tutorial click step on the tile at (column, row) to; the hand fades in from this
	/// moment.
	/// </summary>
	public static void setTutorialHand(GemPosition to)
	{
		tutorialSlideEnable = false;
		tutorialClickEnable = true;
		clickableGem = gemArray[to.y][to.x];
		float tutorialHandX = clickableGem.transform.localPosition.x+distanceHorizontal/2;
		float tutorialHandY = clickableGem.transform.localPosition.y+distanceVertical/4+(clickableGem.OrientationUp ? -0.1f : 0.1f);
		TutorialHand.transform.localRotation = new Quaternion();
		TutorialHand.transform.localPosition = new Vector3(tutorialHandX,tutorialHandY,TutorialHand.transform.localPosition.z);
		TutorialHand.GetComponent<Animator>().SetBool("clicking", true);
		startTutorialHand = GamePlace.GetTime();
		
	}
	
	/// <summary>
	/// Same as the cell overload, but at a world position with the animator's left flag off;
	/// setTutorialHandLeft turns it on instead.
	/// </summary>
	public static void setTutorialHand(float x, float y)
	{
		tutorialSlideEnable = false;
		tutorialClickEnable = true;
		TutorialHand.transform.localRotation = new Quaternion();
		TutorialHand.transform.position = new Vector3(x,y,TutorialHand.transform.position.z);
		TutorialHand.GetComponent<Animator>().SetBool("left",false);
		TutorialHand.GetComponent<Animator>().SetBool("clicking", true);
		startTutorialHand = GamePlace.GetTime();
	}
	
	public static void setTutorialHandLeft(float x, float y)
	{
		tutorialSlideEnable = false;
		tutorialClickEnable = true;
		TutorialHand.transform.localRotation = new Quaternion();
		TutorialHand.transform.position = new Vector3(x,y,TutorialHand.transform.position.z);
		TutorialHand.GetComponent<Animator>().SetBool("left",true);
		TutorialHand.GetComponent<Animator>().SetBool("clicking", true);
		startTutorialHand = GamePlace.GetTime();
	}
	
	/// <summary>
	/// Shows the arrow while a tutorial slide or help arrow is active and for 0.5 s after the help
	/// arrow ends, fading it, and moves the hand back and forth along it. Missing or destroyed
	/// objects are ignored.
	/// </summary>
	private void updateArrow ()
	{
		try
		{
		bool showingArrow = tutorialSlideEnable || helpSlideEnable || (GamePlace.GetTime()-endShowingArrow).TotalSeconds < 0.5;
		TutorialArrowFor.enabled = showingArrow;
		TutorialArrowMiddle.enabled = showingArrow;
		TutorialArrowEnd.enabled = showingArrow;
		TutorialHandSprite.enabled = tutorialSlideEnable || tutorialClickEnable;
		
		if (tutorialClickEnable)
		{
			// The click hand fades in at 1.5 alpha per second from setTutorialHand.
			TutorialHandSprite.color = new Color(1,1,1,(float)(GamePlace.GetTime()-startTutorialHand).TotalSeconds*1.5f);
		}
		
		if (showingArrow)
		{
			if (tutorialSlideEnable)
			{
				// During a tutorial slide, the arrow's tail follows the tile being dragged.
				arrowFromX = moovableGem.transform.localPosition.x+distanceHorizontal/2;
				arrowFromY = moovableGem.transform.localPosition.y+distanceVertical/4+(moovableGem.OrientationUp ? -0.1f : 0.1f);
			}
			
			float distance = 2*Mathf.Sqrt(Mathf.Pow(Mathf.Abs(arrowFromX-arrowToX),2)+Mathf.Pow(Mathf.Abs(arrowFromY-arrowToY),2));
			// Alpha is the least of three limits: a fade-out over 0.5 s after endShowingArrow (10
			// means no fade while active), a fade-in over 1 s from startShowingArrow, and a cut
			// for short arrows, which are invisible at distance 0.4 or less.
			float alpha = Mathf.Min(helpSlideEnable || tutorialSlideEnable ? 10 : 1-2*(float)(GamePlace.GetTime()-endShowingArrow).TotalSeconds,Mathf.Min(distance*1.5f-0.6f,(float)(GamePlace.GetTime()-startShowingArrow).TotalSeconds));
			
			TutorialArrowFor.color = new Color(1,1,1,alpha);
			TutorialArrowMiddle.color = new Color(1,1,1,alpha);
			TutorialArrowEnd.color = new Color(1,1,1,alpha);
			TutorialHandSprite.color = new Color(1,1,1,alpha);
			
			// Pulses between 1 and 2 with a period of about 1.05 s.
			float scale = (3-Mathf.Cos((float)GamePlace.GetTime().TotalSeconds*6))/2;
			
			TutorialArrow.transform.localPosition = new Vector3(arrowToX,arrowToY,TutorialArrow.transform.localPosition.z);
			TutorialArrowFor.transform.localScale = new Vector3(scale,scale,1);
			TutorialArrowMiddle.transform.localScale = new Vector3(distance*10-5.2f,scale,1);
			TutorialArrowEnd.transform.localScale = new Vector3(scale,scale,1);
			TutorialArrowEnd.transform.localPosition = new Vector3(distance,0,0);
			
			float angle = 0;
			
			float x = arrowFromX-arrowToX;
			float y = arrowFromY-arrowToY;
			
			// The angle turns the arrow's local x-axis from the target toward the start; the
			// vertical case avoids dividing by zero.
			if (x != 0)
			{
				angle = (arrowFromX>arrowToX ? 0 : 180)+Mathf.Atan(y/x)*180/Mathf.PI;
			}
			else
			{
				angle = (arrowFromY>arrowToY ? 90 : -90);
			}
			
			TutorialArrow.transform.localRotation = new Quaternion();
			TutorialArrow.transform.Rotate(new Vector3(0,0,1),angle);
			
			// A 2 s cycle: the hand moves from the start to the target in the first half and back
			// in the second. It tilts by up to 25 degrees and lifts only on the way back.
			float cycle = 0.5f*(float)(GamePlace.GetTime()-startShowingArrow).TotalSeconds%1;
			
			float offset = -Mathf.Cos(2*cycle*Mathf.PI)/2+0.5f;
			float handPosX = offset*arrowToX+(1-offset)*arrowFromX;
			float handPosY = offset*arrowToY+(1-offset)*arrowFromY;
			float rotation = Mathf.Max(0,Mathf.Min(0.6f,-Mathf.Sin(2*cycle*Mathf.PI)/3));
			TutorialHand.transform.localRotation = new Quaternion();
			TutorialHand.transform.Rotate(new Vector3(0,0,1),rotation*-75);
			handPosY+=rotation*2;
			TutorialHand.transform.localPosition = new Vector3(handPosX,handPosY,TutorialHand.transform.localPosition.z);
		}
		}
		catch (MissingReferenceException) {}
		catch (System.NullReferenceException) {}
	}
	
	/// <summary>
	/// Shows a hint for plan without restricting the drag. The arrow runs from the tile at
	/// plan.from to plan.to, both (column, row), with an extra offset chosen by axis and
	/// orientation; unlike the tutorial arrow, its start stays fixed.
	/// </summary>
	public static void setHelpArrow(Move plan)
	{
		helpSlideEnable = true;
		arrowMoveTo = plan.to;
		arrowMoveFrom = plan.from;
		arrowMoveAxis = plan.from.y==plan.to.y ? 1 : (plan.from.x<plan.to.x)!=(plan.from.y<plan.to.y) ? 2 : 3;
		moovableGem = gemArray[plan.from.y][plan.from.x];
		// Same parity rule as FillGemFrame's up flag.
		bool orientationUp = (plan.from.x+plan.from.y)%2 == 1;
		Vector3 offset = arrowMoveAxis == 2 ? orientationUp ? new Vector3(0.015f,-0.15f,0) : new Vector3(-0.15f,0,0) : arrowMoveAxis == 3 ? orientationUp ? new Vector3(-0.1f,-0.1f,0) : new Vector3(0.15f,0,0) : orientationUp ? new Vector3(0,0.1f,0) : new Vector3(0,-0.1f,0);
		arrowFromX = gemArray[plan.from.y][plan.from.x].transform.localPosition.x+distanceHorizontal/2+offset.x;
		arrowFromY = gemArray[plan.from.y][plan.from.x].transform.localPosition.y+distanceVertical/4+(gemArray[plan.from.y][plan.from.x].OrientationUp ? -0.1f : 0.1f)+offset.y;
		arrowToX = gemArray[plan.to.y][plan.to.x].transform.localPosition.x+distanceHorizontal/2+offset.x;
		arrowToY = gemArray[plan.to.y][plan.to.x].transform.localPosition.y+distanceVertical/4+(gemArray[plan.to.y][plan.to.x].OrientationUp ? -0.1f : 0.1f)+offset.y;
		
		startShowingArrow = GamePlace.GetTime();
	}
}

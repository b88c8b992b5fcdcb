/*
 * Keeps the current gem board so that a hint arrow can be shown on it. NewGemOrder stores a new
 * board and clears the current plan. On a later Update, once enabled is set, no plan exists and
 * the time has passed NewTipTime, calculatePlan produces a Move, which is handed to
 * GemFrame.setHelpArrow. calculatePlan cycles through six fixed moves. Joinable, Get3InRows and
 * GetLine examine triples and lines on a board whose rows grow by two cells per row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class HelpSystem
{
	/// <summary>
	/// Game time of the most recent Join call.
	/// </summary>
	static TimeSpan LastJoinTime;
	static TimeSpan NewTipTime;
	
	static bool enabled;

	static GemInfo[,] currentOrder;
	/// <summary>
	/// A null plan means no tip has been computed for the current board. Clearing it lets the next
	/// Update compute a new one.
	/// </summary>
	static Move plan = null;

	public HelpSystem()
	{

	}

	/// <summary>
	/// Always false.
	/// </summary>
	public static bool IsHelpingEnabled
	{
		get
		{
			return false;
		}
	}

	public static void Join()
	{
		LastJoinTime = GamePlace.GetTime();
	}
	
	public static void NewGemOrder(GemInfo[,] newOrder)
	{
		currentOrder = newOrder;
		plan = null;

		// Calculate tip in ... s
		int lvl = _Save.saveData.CurrentEvolution.Level;
		float basicTime = lvl * 0.75f + 3 + (lvl > 17 ? (lvl - 17 ) * 3 : 0);
		basicTime /= (float) LastJoinTime.TotalSeconds;

		basicTime = 0.59f;
	}

	public static void Update()
	{
		if (enabled && plan == null && GamePlace.GetTime() > NewTipTime )
		{
			plan = calculatePlan();
			GemFrame.setHelpArrow(plan);
		}
	}
	/// <summary>
	/// One matched triple: its middle cell, its axis and the type it matches. The constructor takes
	/// y before x, but GemPosition is built as (x, y).
	/// </summary>
	struct _3InRow
	{
		public GemPosition minddle;
		public Axis axis;
		public int color;

		public _3InRow(int y, int x, Axis axis, int type)
		{
			minddle = new GemPosition(x,y);
			this.axis = axis;
			color = type;
		}
	}

	struct GemListElement
	{
		public GemPosition pos;
		public GemInfo info;

		public GemListElement(int x, int y, int type, int value)
		{
			pos = new GemPosition(x, y);
			info = new GemInfo(type, value);
		}
		/// <summary>
		/// The board is indexed as [row, column], so the cell is read as order[y, x].
		/// </summary>
		public GemListElement(int x, int y, GemInfo [,] order)
		{
			pos = new GemPosition(x, y);
			info = new GemInfo(order[y, x].type, order[y, x].value);
		}
	}

	static int planCount =0;
	private static Move calculatePlan()
	{
		Get3InRows(currentOrder);
		// The counter is incremented before the switch, so the first call lands on case 1 and
		// returns Move(6, 1, 4, 3).
		planCount++;
		switch (planCount%6)
		{
			case 0:
				return new Move(5, 1, 3, 3);
			case 1:
				return new Move(6, 1, 4, 3);
			case 2:
				return new Move(5, 1, 7, 3);
			case 3:
				return new Move(6, 1, 8, 3);

			case 4:
				return new Move(4, 2, 8, 2);
			default:
				return new Move(5, 2, 9, 2);
		}
	}

	private static bool Universal(int type)
	{
		return type == 7 || type == 8 || type == 9;
	}

	/// <summary>
	/// Returns the type the three gems would match as, or 0 when they do not match. Types 7, 8 and
	/// 9 act as wildcards. Any type 0 or 6, any value of 25, or a type of 11 at either end blocks
	/// the match. A type 11 in the middle matches when both ends share a type. For example, (7, 3,
	/// 3) first sets type to -1, then 3 from b, and c agrees, so it returns 3. Three wildcards
	/// return c's type.
	/// </summary>
	private static int Joinable(GemInfo a , GemInfo b , GemInfo c)
	{
		if (a.type == 6 || b.type == 6 || c.type == 6 || a.value == 25 || b.value == 25 || c.value == 25 || a.type == 0 || b.type == 0 || c.type == 0 || a.type == 11 || c.type == 11)
			return 0;
		if (a.type == c.type && b.type == 11)
			return a.type;

		int type = -1;
		if ( ! Universal(a.type)) type = a.type;
		if (type == -1)
		{
			type = Universal(b.type) ? -1 : b.type;
		}
		else
		{
			type = Universal(b.type) ? type : (type == b.type) ? type : 0;
			if (type == 0)
				return 0;
		}

		if (type == -1)
			return c.type;
		if (Universal(c.type))
			return type ;
		return (type == c.type) ? type : 0;

	}
	private static List<_3InRow> Get3InRows(GemInfo[,] order)
	{
		List<_3InRow> list = new List<_3InRow>();
		// Row y covers columns 4 - y to 8 + y, stepping by two. For example, row 0 checks columns
		// 4, 6 and 8. Each cell tests up to six triples. The guards skip triples that would leave
		// the board at the bottom row, the top row or the row ends.
		for (int y = 0; y < 4; y++)
		{
			for (int x = 4 - y; x < 9 + y; x+=2)
			{
				int hori1 = (y == 3 || x == 11) ? 0 : Joinable(order[y, x], order[y, x + 1], order[y, x + 2]);
				int hori2 = (y == 0) ? 0 : Joinable(order[y, x - 1], order[y, x], order[y, x + 1]);
				int up1 = (y == 3 || y + x == 4)? 0 : Joinable(order[y, x], order[y, x - 1], order[y + 1, x - 1]);
				int up2 = (y == 0) ? 0 : Joinable(order[y, x - 1], order[y, x], order[y - 1, x]); 
				int dia1 = (y == 3 || x - y == 8)? 0 : Joinable(order[y, x], order[y, x + 1], order[y + 1, x + 1]);
				int dia2 = (y == 0) ? 0 : Joinable(order[y, x +1], order[y, x], order[y - 1, x]); 
				// Vízszintesen
				if (hori1 != 0) list.Add(new _3InRow(y, x + 1, Axis.HORIZONTAL, hori1));
				if (hori2 != 0) list.Add(new _3InRow(y, x, Axis.HORIZONTAL, hori2));
				if (up1 != 0) list.Add(new _3InRow(y, x - 1, Axis.UPWARD, up1));
				if (up2 != 0) list.Add(new _3InRow(y, x, Axis.UPWARD, up2));
				if (dia1 != 0) list.Add(new _3InRow(y, x + 1, Axis.SLOPE, dia1));
				if (dia2 != 0) list.Add(new _3InRow(y, x, Axis.SLOPE, dia2));
			}
		}
		return list;
	}

	/// <summary>
	/// Collects every cell on the line through pos along the given axis. A horizontal line on row y
	/// runs from column 3 - y to column 9 + y.
	/// </summary>
	private static List<GemListElement> GetLine(Axis axis, GemPosition pos, GemInfo[,] order)
	{
		List<GemListElement> list = new List<GemListElement>();
		if (axis == Axis.HORIZONTAL)
		{
			for (int x = 3 - pos.y; x <= 9 + pos.y; x ++)
			{
				list.Add(new GemListElement(x, pos.y, order));
			}
		}
		else if (axis == Axis.UPWARD)
		{
			// Zigzags from the bottom row up: when x + y is odd it steps right, otherwise it steps
			// down a row. For pos (5, 1) it visits (2,3), (3,3), (3,2), (4,2), (4,1), (5,1), (5,0)
			// and (6,0).
			bool zero = ((pos.x + pos.y) % 2 == 1);
			int x = pos.x - (3 - pos.y) - (zero ? 0 : 1);
			int y = 3;
			while (x - y <= 9 && y >= 0)
			{
				list.Add(new GemListElement(x, y, order));
				zero = ((x + y) % 2 == 1);
				if (zero)
					x++;
				else
					y--;
			}

		}
		else
		{
			// Mirrors the upward walk, stepping left instead of right until the line leaves the
			// board.
			bool zero = ((pos.x + pos.y) % 2 == 1);
			int x = pos.x + (3 - pos.y) + (zero ? 0 : 1);
			int y = 3;
			while (x + y >= 3 && y >= 0)
			{
				list.Add(new GemListElement(x, y, order));
				zero = ((x + y) % 2 == 1);
				if (zero)
					x--;
				else
					y--;
			}
		}
		return list;
	}
}

/// <summary>
/// The three lines through a cell of the board: along the row and along the two slopes.
/// </summary>
enum Axis
{
	HORIZONTAL,
	UPWARD,
	SLOPE
}

/// <summary>
/// A suggested slide, from one cell to another.
/// </summary>
public class Move
{
	public GemPosition from;
	public GemPosition to;

	public Move(int fromX, int fromY, int toX, int toY)
	{
		from = new GemPosition(fromX, fromY);
		to = new GemPosition(toX, toY);
	}
}

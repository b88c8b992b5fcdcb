using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The gem table beside the gem frame. A gem clicked on the board moves here and its cell gets a
/// new gem; a click on the table casts the spell its gems make with the sum of their values, and
/// the undo button puts them back. All state is static, so only one table may exist at a time.
/// </summary>
public class GemTable : BELNODORObject {

	/// <summary>
	/// Spells from gems, by element (GemInfo.Types, Fire 1 to Earth 5): the gems of one element
	/// cast the spell on the diagonal, the gems of two elements the spell where their row and
	/// column meet. Other gems (universal and special ones) only add their value; three elements
	/// make no spell. Stage 3's lesson, when only its own spells are open, casts Lightning and Earth
	/// (Mizuchi) first and Fire and Air (the lightning strike) next; stage 1's lesson casts a lone
	/// Lightning gem, so Lightning alone is earth spikes and Earth alone the phoenix. README.md,
	/// "Spells from gems", says the same.
	/// </summary>
	static readonly int[,] spells = {
		//              Fire                    Water                   Air                 Lightning               Earth
		/* Fire */      { Wizard.FIREBALL,      Wizard.LIFEDRAIN,       Wizard.LIGHTNINGSTRIKE, Wizard.HYPNOSIS,    Wizard.SWORDCUT },
		/* Water */     { Wizard.LIFEDRAIN,     Wizard.WATERCANON,      Wizard.FREEZE,      Wizard.GUARDIANSPIRIT,  Wizard.MUD },
		/* Air */       { Wizard.LIGHTNINGSTRIKE, Wizard.FREEZE,        Wizard.WINDWAVE,    Wizard.SHIELD,          Wizard.POISONING },
		/* Lightning */ { Wizard.HYPNOSIS,      Wizard.GUARDIANSPIRIT,  Wizard.SHIELD,      Wizard.EARTHSPIKE,      Wizard.WATERSHIELD },
		/* Earth */     { Wizard.SWORDCUT,      Wizard.MUD,             Wizard.POISONING,   Wizard.WATERSHIELD,     Wizard.PHOENIX },
	};

	// The held gems in the order they came, each with the board gem that was refilled in its
	// place (Cancel writes them back there, last first).
	static List<GemInfo> held = new List<GemInfo>();
	static List<Gem> cells = new List<Gem>();
	static bool locked, frozen;
	static SpriteRenderer icon;

	public void SetSize()
	{
		base.Start();
		// A new scene starts with an empty table: the gems of the last one are gone.
		held.Clear();
		cells.Clear();
		icon = GameObject.Find("TableSpellIcon").GetComponent<SpriteRenderer>();
		Rect game = GameObject.Find("Gameplace").GetComponent<GamePlace>().getScreenSpace();
		Rect frame = GameObject.Find("GemFrame").GetComponent<GemFrame>().getScreenSpace();
		Rect table = getScreenSpace();
		// Centred in the free width left of the frame (the score board takes the right), as high
		// as the score board, keeping the table's aspect ratio.
		float width = (screenWidth - frame.width) * 0.4f;
		setScreenSpace((screenWidth - frame.width) / 4, game.height + (screenHeight - game.height) * 0.06f, width, table.height * width / table.width);
	}

	public void Restart()
	{
		held.Clear();
		cells.Clear();
		locked = false;
		frozen = false;
		// A lesson left early (skipped, lost or restarted) must not keep the undo locked.
		CancelButton.Unlock();
		Fresh(true);
	}

	/// <summary>
	/// A click on a board gem: the gem moves here and its cell gets a new one, which may complete
	/// a triangle (checkJoin also hands the new board to the hints).
	/// </summary>
	public static void AddGem(Gem gem)
	{
		held.Add(new GemInfo(gem.Type, gem.Value));
		cells.Add(gem);
		GemFrame.NewGem(gem, gem.OrientationUp, false, true);
		GemFrame.checkJoin(false);
		Fresh(true);
		Stage.Tutorial(TutorialEvent.GEM_ADDED_TO_TABLE, null);
	}

	/// <summary>
	/// The undo: every held gem goes back to the board, the last one first, so a cell clicked
	/// twice ends with its first gem.
	/// </summary>
	public static void Cancel()
	{
		for (int i = held.Count - 1; i >= 0; i--)
			cells[i].setParams(held[i].type, held[i].value, cells[i].OrientationUp);
		held.Clear();
		cells.Clear();
		Fresh(true);
	}

	/// <summary>
	/// The spell the held gems make (an upgrade index), or -1 when they make none.
	/// </summary>
	public static int GetSpellType()
	{
		int a = 0, b = 0;
		foreach (GemInfo g in held)
		{
			if (g.type < GemInfo.Types.Fire || g.type > GemInfo.Types.Earth || g.type == a || g.type == b)
				continue;
			if (a == 0) a = g.type;
			else if (b == 0) b = g.type;
			else return -1;
		}
		return a == 0 ? -1 : spells[a - 1, (b == 0 ? a : b) - 1];
	}

	/// <summary>
	/// Unlocked, and a summoned spirit or guardian only while another one may come.
	/// </summary>
	static bool Castable(int type)
	{
		return type >= 0 && Evolution.IsAbilityUnlocked(type)
			&& (type != Wizard.WATERSHIELD || Water.Summonable)
			&& (type != Wizard.GUARDIANSPIRIT || SummonGuardian.Summonable);
	}

	/// <summary>
	/// The table shows the icon of the spell, faded while it cannot be cast.
	/// </summary>
	public static void showSpellIcon(int spellType)
	{
		icon.enabled = spellType >= 0;
		if (spellType < 0) return;
		icon.sprite = Resources.LoadAsync(Evolution.getUpgrade(spellType).Picture, typeof(Sprite)).asset as Sprite;
		icon.color = new Color(1f, 1f, 1f, Castable(spellType) ? 1f : 0.4f);
	}

	/// <summary>
	/// Icon, undo button and spell marker follow the held gems. The aimed spells (those that read
	/// GamePlace.MarkerPosition) sweep the marker over the field; a cast lets it blink out.
	/// </summary>
	static void Fresh(bool now)
	{
		int type = GetSpellType();
		showSpellIcon(type);
		if (held.Count > 0) CancelButton.In();
		else CancelButton.Out();
		if (type == Wizard.FREEZE || type == Wizard.POISONING || type == Wizard.PHOENIX || type == Wizard.GUARDIANSPIRIT)
			GamePlace.StartMarker(0, 1);
		else
			GamePlace.StopMarker(now);
	}

	// Tutorials forbid and allow casting; gems may still be added.
	public static void Lock()
	{
		locked = true;
	}

	public static void Unlock()
	{
		locked = false;
	}

	// No casting while the wizard is frozen.
	public static void Freeze(bool freeze)
	{
		frozen = freeze;
	}

	/// <summary>
	/// A click on the table casts, unless casting is locked or frozen, the game is paused or over,
	/// or the gems make no castable spell; then they stay.
	/// </summary>
	void OnMouseDown()
	{
		int type = GetSpellType();
		if (locked || frozen || GamePlace.Pause || Wizard.ActualHP <= 0 || !Castable(type))
			return;
		int value = 0;
		foreach (GemInfo g in held)
			value += g.value;
		Stage.Tutorial(TutorialEvent.START_SPELL, null);
		Wizard.StartSpell(type, value);
		held.Clear();
		cells.Clear();
		Fresh(false);
	}
}

/*
 * Plays GameScene battles through the engine host. Each test loads a new save on stage one, clicks
 * through the mode dialog and drives time with RunFor and RunUntil. Between those steps it sets
 * spells, enemies and HP directly and checks clock, save and scene objects.
 */
using System;
using UnityEngine;
using Xunit;
using static Game;

public class BattleTests : IDisposable
{
	/// <summary>
	/// Clears the Populate hook that Battle sets on the static host, so later scene loads in other
	/// tests do not run it.
	/// </summary>
	public void Dispose() { EngineHost.SceneLoaded = null; }

	/// <summary>GameScene on a new save, on the first stage with one star: the mode page is up.</summary>
	static void Battle()
	{
		NewSave();
		// With zero stars the stage opens as a tutorial (see StageTests), so one star brings up
		// the mode page instead; it is still below the four stars a challenge needs.
		_Save.saveData.CurrentStages.CurrentStageStar = 1;
		EngineHost.SceneLoaded = Scenes.Populate;
		EngineHost.LoadScene("GameScene");
		EngineHost.RunFor(2);
	}

	/// <summary>
	/// True while the Dialog's animator has its "in" flag set, meaning the pause or mode dialog is
	/// showing.
	/// </summary>
	static bool DialogIn { get { return GameObject.Find("Dialog").GetComponent<Animator>().GetBool("in"); } }

	[Fact]
	public void AClickOnTheFieldPausesTheBattleAndContinueResumesItsClock()
	{
		Battle();
		Click("NormalButton", "Dialog");
		Click("GameButton", "Dialog");
		// Lets the battle clock run past half a second, so that a later freeze is measured against
		// a clock that was moving.
		RunUntil(() => GamePlace.GetTime().TotalSeconds > 0.5, 5);

		EngineHost.MouseDown("Gameplace");
		EngineHost.RunFrame();
		// This is the clock one frame after the press. A second later it must match within 0.01 s,
		// which shows time stopped rather than slowed.
		double stopped = GamePlace.GetTime().TotalSeconds;
		EngineHost.RunFor(1);
		Assert.True(GamePlace.Pause && DialogIn);
		Assert.Equal(stopped, GamePlace.GetTime().TotalSeconds, 0.01);
		// The pause is also counted in the save's history, once for one click.
		Assert.Equal(1, _Save.saveData.CurrentGameHistory.paused);

		Click("ContinueButton", "Dialog");
		EngineHost.RunFor(0.5f);
		Assert.False(GamePlace.Pause || DialogIn);
		// After 0.5 s of play the clock must be 0.1 to 0.6 s past the stop; for example, stopped
		// at 0.7 means 0.8 to 1.3.
		Assert.InRange(GamePlace.GetTime().TotalSeconds, stopped + 0.1, stopped + 0.6);
	}

	[Fact]
	public void NormalThenGameFillsTheBoardCountsDownAndStartsTheClockAndChallengeIsRefusedBelowFourStars()
	{
		Battle();
		Gem gem = GameObject.Find("Gem1").GetComponent<Gem>();
		// Before a mode is chosen the first gem's type is 0. A type from Fire to Earth after Game
		// shows that the board was filled.
		Assert.Equal(0, gem.Type);
		Click("NormalButton", "Dialog");
		// On a one-star stage Challenge is refused, so the mode stays NORMAL as asserted below.
		Click("ChallengeButton", "Dialog");
		Click("GameButton", "Dialog");
		Assert.Equal(GameMode.NORMAL, GamePlace.Mode);
		Assert.InRange(gem.Type, GemInfo.Types.Fire, GemInfo.Types.Earth);

		// The countdown begins within a second and keeps the game paused. Only after it ends and
		// the pause lifts does the stage reach its first second.
		RunUntil(() => CountDown.countigDown, 1);
		Assert.True(GamePlace.Pause);
		RunUntil(() => !CountDown.countigDown && !GamePlace.Pause, 3);
		RunUntil(() => Stage.latestSecond == 1, 2);
	}

	[Fact]
	public void TheWizardsDeathEndsTheBattleSavesItsStarAndHighScoreAndTheEndPageLeadsOn()
	{
		Battle();
		Click("GameButton", "Dialog");
		RunUntil(() => Stage.latestSecond >= 1, 5);
		Person.StartNewChampion(Person.GOBLIN);
		// The new champion is the enemy whose ID equals GamePlace.personNum just after it starts.
		// Setting its HP to zero kills it, and the kill earns the first star.
		Person champion = Array.Find(GamePlace.enemies.GetComponentsInChildren<Person>(), p => p.ID == GamePlace.personNum);
		champion.actualHP = 0;
		RunUntil(() => PixelStars.Stars == 1, 5);

		// Serenity's fifth star heals while serenity lasts, but not the dead wizard.
		Wizard.SerennityStar2 = Wizard.SerennityStar5 = true;
		// The wizard dies while serenity runs, and the assert below checks that his HP stays at 0.
		Wizard.StartSerenity(20, 0);
		Wizard.ActualHP = 0;
		// The end page is ready once its second text shows the end time to two decimals, e.g.
		// 12.3456 shows as "12.35 sec".
		RunUntil(() => GameObject.Find("EndGameText2").GetComponent<TextMesh>().text == GamePlace.endTime.ToString("0.00") + " sec", 4);
		Assert.Equal(0, Wizard.ActualHP);
		SaveData saved = Saved();
		// The saved star count rises from the one set in Battle to two, and the saved high score
		// is the end time.
		Assert.Equal(2, saved.CurrentStages.CurrentStageStar);
		Assert.Equal(GamePlace.endTime, saved.CurrentStages.CurrentStageHighScore);

		EngineHost.RunFor(0.5f);
		// On the end page, Game goes back to the mode page (its Normal button shows again) and
		// Menu loads MenuScene.
		Click("GameButton", "Dialog");
		Assert.True(GameObject.Find("NormalButton").GetComponent<SpriteRenderer>().enabled);
		Click("MenuButton", "Dialog");
		RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MenuScene", 3);
	}

	[Fact]
	public void AGreatSpellShowsItsAchievementOnceAndSavesItAndItsEXPRaisesTheLevel()
	{
		Battle();
		Click("GameButton", "Dialog");
		RunUntil(() => Stage.latestSecond >= 1, 5);
		Animator notice = GameObject.Find("NewAchivement").GetComponent<Animator>();

		// A shield of power 80 raises the achievement notice at once while the level is still 1.
		// The EXP it gives later shows as the Ball sprite turning to Ball1.
		Wizard.StartSpell(Wizard.SHIELD, 80);
		Assert.True(notice.GetBool("New"));
		Assert.Equal(1, _Save.saveData.CurrentEvolution.Level);
		RunUntil(() => GameObject.Find("Ball").GetComponent<SpriteRenderer>().sprite.name == "Ball1", 3);

		// With the notice cleared by hand, a stronger shield of 90 must not raise it again, yet
		// the saved achievement value still becomes 90.
		notice.SetBool("New", false);
		Wizard.StartSpell(Wizard.SHIELD, 90);
		Assert.False(notice.GetBool("New"));
		SaveData saved = Saved();
		Assert.Equal(90, saved.CurrentGameHistory.Achivements[GameHistory.ACHI_OPPENHEIMER]);
	}

	[Fact]
	public void AnArcherWalksInAndShootsTheWizardAndAnEfreetiRaisesSkeletons()
	{
		Battle();
		Click("GameButton", "Dialog");
		RunUntil(() => Stage.latestSecond >= 1, 5);
		// The archer starts at 170 and walks toward smaller positions until it attacks. Then the
		// wizard's HP falls, and within 12 s the efreeti has added skeletons or skeleton knights.
		Person.StartNewPerson(Person.ARCHER, 170);
		Person.StartNewPerson(Person.EFREETI, 200);
		Person archer = Array.Find(Enemies(), p => p.Type == Person.ARCHER);
		float start = archer.Position, hp = Wizard.ActualHP;
		RunUntil(() => archer.State == Person.ATACK, 12);
		Assert.True(archer.Position < start);
		RunUntil(() => Wizard.ActualHP < hp, 4);
		RunUntil(() => Array.Exists(Enemies(), p => p.Type == Person.SKELETON || p.Type == Person.SKELETON_KNIGHT), 12);
	}

	[Fact]
	public void ALightningBoltJumpsOnToTheEnemyBehindItsTargetAFireShieldTakesItsHitAndAMonkShieldsOnlyOnceItsSpellTimeHasPassed()
	{
		Battle();
		Click("GameButton", "Dialog");
		RunUntil(() => Stage.latestSecond >= 1, 5);
		_Save.saveData.CurrentEvolution.upgrades[Evolution.LIGHTNING] = 1;
		// Three orcs at 118, 105 and 320 get 100000 HP and zero speed, so they stand still and
		// live through the spells.
		foreach (int at in new[] { 118, 105, 320 }) {
			PersonAbility still = PersonAbility.GetPersonAbility(Person.ORC);
			still.maxHP = 100000;
			still.minSpeed = still.maxSpeed = 0;
			Person.StartNewPerson(Person.ORC, true, at, still);
		}
		Person.StartNewPerson(Person.SHADOW_MONK, 300);
		Person[] orcs = Array.FindAll(Enemies(), p => p.Type == Person.ORC);
		// The second orc's fire shield must take the jumping bolt: the shield drops to 0 and the
		// orc's HP stays at full. Full is the 100000 set above, the same for every orc.
		orcs[1].shieldType = Person.FIRE;
		float full = orcs[0].actualHP;
		Wizard.StartSpell(Wizard.LIGHTNINGSTRIKE, 10);
		RunUntil(() => orcs[0].actualHP < full, 4);
		Assert.Equal(0, orcs[1].shieldType);
		Assert.Equal(full, orcs[1].actualHP);

		// The monk beside the last orc casts its first shield ten seconds after it came.
		EngineHost.RunFor(6);
		// Six seconds on, no enemy has a shield yet; the monk's first shield must come within five
		// more seconds.
		Assert.DoesNotContain(Enemies(), p => p.shieldType != 0);
		RunUntil(() => Array.Exists(Enemies(), p => p.shieldType != 0), 5);
	}

	[Fact]
	public void AHealRaisesTheWizardsHPAndFreezeAndPoisonTakeTheEnemyAtTheMarkerWhichStaysShownWhenAimedAgainAsItBlinksOut()
	{
		Battle();
		Click("GameButton", "Dialog");
		RunUntil(() => Stage.latestSecond >= 1, 5);
		// HP is lowered to 40 so that the life drain's healing can be seen.
		Wizard.ActualHP = 40;
		Wizard.StartSpell(Wizard.LIFEDRAIN, 10);
		RunUntil(() => Wizard.ActualHP > 40, 3);

		PersonAbility tough = PersonAbility.GetPersonAbility(Person.ORC);
		tough.maxHP = 100000;
		Person.StartNewPerson(Person.ORC, true, 200, tough);
		Person orc = Array.Find(Enemies(), p => p.Type == Person.ORC);
		// The spell marker is placed 0.1 past the orc, so freeze and poison land on it; Ice and
		// Smoke children then appear under it.
		GameObject.Find("SpellMarker").transform.localPosition = new Vector3(orc.Position + 0.1f, 0, 0);
		Wizard.StartSpell(Wizard.FREEZE, 10);
		RunUntil(() => orc.GetComponentInChildren<Ice>() != null, 3);
		Wizard.StartSpell(Wizard.POISONING, 10);
		RunUntil(() => orc.GetComponentInChildren<Smoke>() != null, 4);

		Renderer marker = GameObject.Find("SpellMarker").GetComponent<Renderer>();
		// A marker that is started and then stopped with false blinks out within a second. Aimed
		// again, it must still be shown 1.5 s later.
		GamePlace.StartMarker(0, 1);
		GamePlace.StopMarker(false);
		RunUntil(() => !marker.enabled, 1);
		GamePlace.StartMarker(0, 1);
		EngineHost.RunFor(1.5f);
		Assert.True(marker.enabled);
	}
}

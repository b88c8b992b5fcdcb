using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The objects each scene starts with, as the engine's scene files would put them in: only the scripts
/// whose Awake, Start or Update nothing else reaches through GameObject.Find/GetComponent in time, on the
/// objects the scripts know them by. Whatever else a script looks up, the engine stand-in makes when asked.
/// </summary>
public static class Scenes
{
	// The persons' prefabs (Person.getGameObject) but the dragon's, whose life bar is its own.
	const string persons = "StoneGuardian Goblin Ogre Mercenary Elite Executioner BloodShaman GiantWaspSpider WaspSpider "
		+ "WaspSpiderEggs Bat Rat ShadowMonk Archer Skeleton SkeletonKnight Efreeti SandWorm Captain Jack Jim John Chick Faun "
		+ "Bomber DarkElf Druid ShadowLion IceMagic WhiteBat Viking VikingGuardian SoulShaman Dementor ScareCrow WhiteWalker "
		+ "BlackWidow IceSpider IceSpiderEggs FireBallEnemy";

	public static void Populate(string scene)
	{
		switch (scene) {
			case "MenuLoadScene":
			case "GameLoadScene":
				GameObject.Find("Loader").GetComponent<Loader>();
				break;
			case "MenuScene":
				GameObject.Find("MenuLeft").GetComponent<MenuButtonBar>().left = true;
				GameObject.Find("MenuRight").GetComponent<MenuButtonBar>();
				// Buttons call these bars' static or instance members before anything could start them.
				GameObject.Find("Dialog").GetComponent<MenuBigDialog>();
				GameObject.Find("MenuDialog").GetComponent<MenuDialog>();
				GameObject.Find("DialogBackButton").GetComponent<DialogBackButton>();
				// The difficulty page's animator is off until its choice slides it out.
				GameObject.Find("DifficultySelection").GetComponent<DifficultySelection>().GetComponent<Animator>().enabled = false;
				// Chamber asks these for a MenuColumn; their classes are not named like the objects.
				GameObject.Find("UpgradeTable").GetComponent<UpdadeTable>();
				GameObject.Find("WeaponsTable").GetComponent<WeaponTable>();
				AchivementTable achivements = GameObject.Find("AchivementsTable").GetComponent<AchivementTable>();
				Sliders();
				GameObject.Find("Chamber").GetComponent<Chamber>();
				// The references the scene file sets on these scripts (the table's own children are its icons).
				achivements.GooglePlayMenu = GameObject.Find("GooglePlayMenu");
				achivements.SteamMenu = GameObject.Find("SteamMenu");
				achivements.ServerDebugText = GameObject.Find("ServerDebugText").GetComponent<TextMesh>();
				// The bestiary's, the clothes' and the achievement page's buttons (N_...), each with the cover its
				// table shows while locked (a clothe's is off until its table locks it).
				for (int i = 0; i < 36; i++)
					GameObject.Find("EnemiesTable").transform.Find(i + "_Enemy").Find(i + "_EnemyLocked");
				for (int i = 0; i < 10; i++)
					GameObject.Find("ClothesTable").transform.Find(i + "_Clothe").Find(i + "_Clothe_Locked").GetComponent<SpriteRenderer>().enabled = false;
				for (int i = 0; i < 30; i++)
					achivements.transform.Find(i + "_Achivement").Find(i + "_AchivementDisable");
				// The developer buttons' bar; its class is not public, so its references are set as the engine does.
				ButtonBar cheets = GameObject.Find("Cheets").GetComponent<ButtonBar>();
				foreach (string name in new[] { "ExtraGoldButton", "ExtraExpButton", "ExtraStarButton" })
					cheets.GetType().GetField(name).SetValue(cheets, cheets.transform.Find(name).gameObject);
				// The settings' buttons, under the dialog whose page shows them; the check boxes' colliders are
				// of a kind the dialog's slide out (BELNODORObject.SetEnable) leaves on, as no page turns them on again.
				foreach (string name in new[] { "CreditsButton", "ChangeCampaignButton", "vibrateCheckBox", "showInfoCheckBox" })
					GameObject.Find(name).transform.parent = GameObject.Find("Dialog").transform;
				foreach (string name in new[] { "vibrateCheckBox", "showInfoCheckBox" })
					EngineHost.AddComponent<Collider2D>(GameObject.Find(name));
				GameObject.Find("MobileInfo").GetComponent<MobileInfoPanel>();
				// The battle's score board is not in the menu.
				EngineHost.Lacking("ScoreBoard");
				GameObject.Find("Medal").GetComponent<Medal>();
				GameObject.Find("ClipEvents").GetComponent<ClipEvents>();
				break;
			case "GameScene":
				GameObject.Find("Stage").GetComponent<Stage>();
				// GamePlace calls on these (Dialog.newGame, PixelStars.Restart, Sounds.PlaySound,
				// CancelButton.In, SpellsButton.In) before anything could start them.
				Dialog dialog = GameObject.Find("Dialog").GetComponent<Dialog>();
				// The pause page lies in the dialog, and its NewGameButton on it with the dialog set as its bar.
				GameObject pause = GameObject.Find("PauseDialog"), newGame = GameObject.Find("NewGameButton");
				pause.transform.parent = dialog.transform;
				newGame.transform.parent = pause.transform;
				newGame.GetComponent<Button>().buttonBar = dialog;
				GameObject.Find("PixelStars").GetComponent<PixelStars>();
				GameObject.Find("Sounds").GetComponent<Sounds>();
				GameObject.Find("UndoButton").GetComponent<CancelButton>();
				GameObject.Find("SpellsButton").GetComponent<SpellsButton>();
				Sliders();
				// GamePlace sizes the board before anything else could start it.
				GameObject.Find("GemFrame").GetComponent<GemFrame>();
				// The wizard's staves and weapons, of which Wizard keeps the one in use.
				for (int i = 0; i < 10; i++) {
					GameObject.Find("Staves").transform.Find("Stave_" + i);
					GameObject.Find("Weapons").transform.Find("Weapon_" + i);
				}
				// Enemy prefabs whose scripts need their parts at once: the dragon, Jarl Olaf, whose
				// prefab's Start makes the list of guardians, and the monk's two chants.
				Dragon();
				// The other persons' prefabs' life bars (a bar and its red part), on which Person.Die
				// drops the coins and PixelStars hangs a champion's star.
				foreach (string name in persons.Split(' ')) {
					Transform bar = GameObject.Find(name).transform.Find("LifeBar");
					bar.GetComponent<LifeBar>();
					bar.Find("Red").GetComponent<SpriteRenderer>();
				}
				// The dropped coins' three sprites, of which Person.Die hides some.
				for (int i = 0; i < 3; i++)
					GameObject.Find("Coins").transform.Find("Coin" + i).GetComponent<SpriteRenderer>();
				GameObject.Find("VikingGuardian").GetComponent<VikingGuardian>();
				// The spells' prefabs' parts: the hypnosis beam's middle and tip (whose clip removes the beam,
				// Child.DeytroyParent), the dust cloud's clipped sprite.
				GameObject.Find("HypnoStart").transform.Find("HypnoMid");
				GameObject.Find("HypnoStart").transform.Find("HypnoEnd").GetComponent<Child>();
				GameObject.Find("DustCloud").transform.Find("Dust");
				// The prefabs whose clips end in their removal (Child.DeytroyThis).
				foreach (string name in new[] { "FireBigExp", "SmallWind", "DustCloud", "LightningBegin", "LightningEnd", "ShieldFire", "Coins" })
					GameObject.Find(name).GetComponent<Child>();
				GameObject.Find("IceMagic").transform.Find("IceSparkle").GetComponent<Child>();
				for (int i = 0; i < 2; i++)
					EngineHost.AddComponent<AudioSource>(GameObject.Find("ShadowMonk"));
				// The battle field's picture is twice as wide as high, which leaves the board the
				// screen below it (a square one would push the frame off the screen, upside down).
				GameObject.Find("Gameplace").transform.localScale = new Vector3(2, 1, 1);
				GameObject.Find("Gameplace").GetComponent<GamePlace>();
				GameObject.Find("ClipEvents").GetComponent<ClipEvents>();
				break;
			case "CongratulationScene":
				// The timeline (an animator here), the titles it shows, hidden till then, and the fireworks.
				Finale finale = GameObject.Find("Finale").GetComponent<Finale>();
				finale.GetComponent<Animator>();
				foreach (string name in new[] { "BELNODOR", "BPE", "MCS", "STT", "ThankYou" })
					GameObject.Find(name).GetComponent<Renderer>().enabled = false;
				finale.pSystems = new List<ParticleSystem> { GameObject.Find("FireWork").GetComponent<ParticleSystem>() };
				GameObject.Find("ClipEvents").GetComponent<ClipEvents>();
				break;
		}
	}

	/// <summary>
	/// The references the scene sets in the sound sliders: each one's bar and knob.
	/// </summary>
	static void Sliders()
	{
		foreach (string name in new[] { "MusicScrollBar", "SoundScrollBar" }) {
			ScrollBar slider = GameObject.Find(name).GetComponent<ScrollBar>();
			slider.Bar = slider.transform.Find("Bar").gameObject;
			slider.BarButton = slider.transform.Find("BarButton").gameObject;
		}
	}

	/// <summary>
	/// The references the scene sets on the dragon's prefab: its sounds and its boss life bar, whose
	/// stamina bar and back are sprites and whose life segments are none.
	/// </summary>
	static void Dragon()
	{
		DragonBoss dragon = GameObject.Find("DragonBoss").GetComponent<DragonBoss>();
		dragon.lifebar = dragon.transform.Find("BossLifeBar").GetComponent<BossLifeBar>();
		dragon.lifebar.lifebarGreens = new List<SpriteRenderer>();
		dragon.lifebar.lifebarReds = new List<SpriteRenderer>();
		foreach (Component c in new Component[] { dragon, dragon.lifebar })
			foreach (FieldInfo f in c.GetType().GetFields())
				if (f.FieldType == typeof(AudioSource) || f.FieldType == typeof(SpriteRenderer))
					f.SetValue(c, c.transform.Find(f.Name).gameObject.GetComponent(f.FieldType.Name));
	}
}

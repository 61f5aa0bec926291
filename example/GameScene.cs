// The start program: does Unity's part. This file builds the two scenes as Unity's scene files and
// prefabs would: the loading scene (a LevelLoader) and the game scene, with the names, tags, children
// and inspector values the game's scripts look up.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using UnityEngine;

/// <summary>
/// Builds the scenes in code. BuildLoading makes only the loader, and BuildGame makes the game
/// scene once the loader asks for Name. Player.Start registers BuildGame under Name and runs frames
/// until the "LevelLoader" object is gone. Player also finds many objects built here by their names
/// (BlockText, TimerBar, PanelText, OkButton, LockButton and others), so renaming an object changes
/// what Player reports.
/// </summary>
public static class GameScene
{
	/// <summary>
	/// The loader's LevelToLoad and Player.Start's RegisterScene both use this constant, so the
	/// scene the loader asks for always has a builder.
	/// </summary>
	public const string Name = "Game";
	/// <summary>
	/// The timer bar's full x scale. Player.Describe divides the bar's current scale by this value,
	/// so a scale of 2 is reported as 50% and the scale set at build time as 100%.
	/// </summary>
	public const float TimerWidth = 4f;

	// Screen 480 x 800 with an orthographic size of 5: the camera at (0, 0) sees x -3..3, y -5..5.
	// Larger z is further back; the touch panel sits behind every button.

	public static void BuildLoading()
	{
		// This is the only object in the loading scene. Player.Start treats the scene as done when
		// no object named "LevelLoader" can be found any more.
		GameObject loader = new GameObject("LevelLoader");
		LevelLoader level = loader.AddComponent<LevelLoader>();
		level.LevelToLoad = Name;
		level.LoadingTexture = new Texture2D();
		// Player.Start reads the fade from the GUI line that begins with "texture Loading alpha ",
		// so the name given here must stay "Loading".
		level.LoadingTexture.name = "Loading";
	}

	// The address SearchLinkInfos reads the link files from: LINK_ADDRESS, else the links folder
	// copied next to the program.
	public static string LinkAddress()
	{
		// A non-empty LINK_ADDRESS is returned as it is, with no check that it is a URI.
		string setting = Environment.GetEnvironmentVariable("LINK_ADDRESS");
		if (!string.IsNullOrEmpty(setting))
			return setting;
		// The trailing separator marks the path as a folder in the resulting file URI. Each
		// SearchLinkInfos gets the same address, because every link button calls this method.
		return new Uri(Path.Combine(AppContext.BaseDirectory, "links") + Path.DirectorySeparatorChar).AbsoluteUri;
	}

	/// <summary>
	/// Objects are created in the order written here. Prefabs and panels are made before the
	/// controllers that hold them, and the links between controllers that need both ends are set
	/// last, once every object exists.
	/// </summary>
	public static void BuildGame()
	{
		// Camera
		GameObject cam = Make("Main Camera", null, new Vector3(0, 0, -10));
		// Camera.main finds the camera by this tag. Player.OnScreen returns false while
		// Camera.main is null, so without the tag nothing could be clicked by name.
		cam.tag = "MainCamera";
		Camera camera = cam.AddComponent<Camera>();
		camera.orthographic = true;
		// Half the view height in world units. On the 480 x 800 screen the width is 10 * 480 / 800
		// = 6 units, which is where the view of x -3..3 comes from.
		camera.orthographicSize = 5;
		FuzzyMove fuzzy = cam.AddComponent<FuzzyMove>();
		fuzzy.Amplitude = new Vector3(0.05f, 0.05f, 0);

		// First in the scene, so it updates before the menus that read the flags it sets.
		MainControl mainControl = Make("MainControl", null, Vector3.zero).AddComponent<MainControl>();

		// Fonts
		GameObject fontManager = Make("FontManager", null, Vector3.zero);
		FontManager fm = fontManager.AddComponent<FontManager>();
		// Text assigns T_White, T_Yellow, T_Red and T_OK below, and each of those types has an
		// entry here alongside DEFAULT.
		fm.fonts.Add(FontOf(Enums.e_fontType.DEFAULT, Color.white));
		fm.fonts.Add(FontOf(Enums.e_fontType.T_White, Color.white));
		fm.fonts.Add(FontOf(Enums.e_fontType.T_Yellow, new Color(1, 0.9f, 0.2f, 1)));
		fm.fonts.Add(FontOf(Enums.e_fontType.T_Red, new Color(1, 0.2f, 0.2f, 1)));
		fm.fonts.Add(FontOf(Enums.e_fontType.T_OK, new Color(0.3f, 1, 0.3f, 1)));

		GameObject flurry = Make("FlurryAnalytics", null, Vector3.zero);
		FlurryAnalytics fa = flurry.AddComponent<FlurryAnalytics>();
		fa.flurryKeyAndroid = "example-android-key";
		fa.flurryKeyIphone = "example-iphone-key";

		GameObject inApp = Make("InApp", null, Vector3.zero);
		// This is the only sku, so its index is 0, the skuIndex that the crystal pack in the
		// character menu carries.
		inApp.AddComponent<OpenIAB_InApp>().skus.Add("crystals_1000");

		// Prefabs
		GameObject particle = Prefab("Particles", Vector3.zero);
		particle.AddComponent<ParticleSystem>();
		GameObject splash = Prefab("Splash", Vector3.zero);
		splash.AddComponent<MeshRenderer>();
		splash.AddComponent<Animator>();
		splash.AddComponent<DestroyAnimation>();

		// The skins later take their art as arts[0], arts[1] and arts[2]. The order of the names
		// here must therefore match the order of the Skin calls.
		List<GameObject> arts = new List<GameObject>();
		foreach (string skin in new string[] { "Squire", "Knight", "King" })
		{
			GameObject art = Prefab(skin + "Art", Vector3.zero);
			art.AddComponent<MeshRenderer>();
			arts.Add(art);
		}

		// A z of -1 puts the hero in front of blocks at z 1 and bonuses at z 0.5, and behind the
		// interface at z -2.
		GameObject hero = Prefab("Hero", new Vector3(0, 0, -1));
		hero.AddComponent<MeshRenderer>().material = new Material();
		hero.AddComponent<Animator>();
		hero.AddComponent<ReSkinAnimation>();
		Effects(hero.AddComponent<BurstEffect>(), splash, Enums.e_soundCategory.NONE, 2);
		Effects(hero.AddComponent<EmitParticles>(), particle, Enums.e_soundCategory.NONE, 3);
		SoundEffect heroSound = Make("Sound", hero, Vector3.zero).AddComponent<SoundEffect>();
		heroSound.effects.Add(Sound(Enums.e_soundCategory.TRAIL, "Swish", 0.3f, false, 2));
		SoundEffect.s_audio hit = Sound(Enums.e_soundCategory.IMPACT, "Hit", 0.2f, false, 2);
		hit.randomPitch = true;
		hit.overrideSounds = true;
		heroSound.effects.Add(hit);
		Make("Trail", hero, Vector3.zero).AddComponent<Xft.XWeaponTrail>();
		Make("Robe", hero, Vector3.zero).AddComponent<ClothRenderer>().material = new Material();

		// Only HardBlock starts with more than one hit, so Player prints it as "HardBlock 2hp" and
		// prints the other blocks without a count.
		GameObject normal = Block("Block", false, false, 1);
		GameObject hard = Block("HardBlock", false, false, 2);
		GameObject dangerLeft = Block("DangerLeft", true, false, 1);
		GameObject dangerRight = Block("DangerRight", true, true, 1);

		GameObject coin = Prefab("Coin", new Vector3(0, 0, 0.5f));
		coin.AddComponent<MeshRenderer>();
		BonusAction coinAction = coin.AddComponent<BonusAction>();
		coinAction.bonusType = Enums.e_type.COIN_MODE;
		coinAction.coin = 10;
		// This must match the tag set on the CoinTarget object in the interface, where the coin is
		// sent.
		coinAction.transformEndBonusTag = "CoinTarget";
		coinAction.speed = 20;
		coin.AddComponent<SoundEffect>().effects.Add(Sound(Enums.e_soundCategory.COIN, "Coin", 0.4f, false, 2));
		GameObject fury = Prefab("Fury", new Vector3(0, 0, 0.5f));
		fury.AddComponent<MeshRenderer>();
		BonusAction furyAction = fury.AddComponent<BonusAction>();
		furyAction.bonusType = Enums.e_type.FURY_MODE;
		furyAction.furyCount = 5;
		fury.AddComponent<SoundEffect>().effects.Add(Sound(Enums.e_soundCategory.COIN, "FuryRoar", 0.8f, false, 1));

		// At z 9 the background sits behind everything else, including the touch panel at z 5, and
		// its sorting order of -10 keeps it below renderers in that layer.
		GameObject background = Prefab("Background", new Vector3(0, 0, 9));
		background.AddComponent<MeshRenderer>();
		RendererSortingOrder sorting = background.AddComponent<RendererSortingOrder>();
		sorting.sortingLayer = "Background";
		sorting.sortingOrder = -10;
		GameObject torch = Make("Torch", background, new Vector3(-2, 2, 0));
		torch.AddComponent<MeshRenderer>();
		torch.AddComponent<Animator>();
		torch.AddComponent<RandomSpritePlay>().AnimationName = "Flicker";

		// Everything built at x 20 lies outside the main view of x -3..3. Player's OnScreen
		// therefore skips these objects until the camera moves to the character spot.
		GameObject characterBackground = Prefab("CharacterBackground", new Vector3(20, 0, 8));
		characterBackground.AddComponent<MeshRenderer>();
		GameObject comingSoon = Prefab("ComingSoon", new Vector3(20, 2, 0));
		comingSoon.AddComponent<MeshRenderer>();
		GameObject crystalPack = Prefab("CrystalPack", new Vector3(20, 1, 0));
		crystalPack.AddComponent<MeshRenderer>();

		// Interface
		GameObject gui = Make("Interface", null, new Vector3(0, 0, -2));
		InterfaceControl ic = gui.AddComponent<InterfaceControl>();
		// Player.Describe reads these two texts by name for its "blocks" and "crystals" values.
		ic.scoreBlock = Text("BlockText", gui, new Vector3(-2.2f, 4.4f, 0), Enums.e_fontType.T_White, "0");
		ic.scoreText = Text("CrystalText", gui, new Vector3(1.2f, 4.4f, 0), Enums.e_fontType.T_Yellow, "x 0");
		Make("CoinTarget", gui, new Vector3(2.6f, 4.4f, 0)).tag = "CoinTarget";
		// The tag and the localScale both matter. Player turns localScale.x into a percentage, and
		// at the start it is TimerWidth, or 100%.
		GameObject timer = Make("TimerBar", gui, new Vector3(0, 3.7f, 0));
		timer.tag = "Timer";
		timer.transform.localScale = new Vector3(TimerWidth, 0.25f, 1);
		timer.AddComponent<MeshRenderer>().material = new Material();
		GameObject pauseButton = Button("PauseButton", gui, new Vector3(2.5f, 3f, 0), new Vector2(0.8f, 0.8f));
		// The play list gets the timer and the pause button.
		ic.play.Add(timer);
		ic.play.Add(pauseButton);
		// Player reports TouchHint as a shown screen while it is active.
		GameObject hint = Make("TouchHint", gui, new Vector3(0, -0.5f, 0));
		GameObject finger = Make("Finger", hint, Vector3.zero);
		finger.AddComponent<MeshRenderer>();
		TAPMove.s_tap tap = new TAPMove.s_tap();
		tap.obj = finger;
		tap.firstPos = Make("FingerStart", hint, new Vector3(-1.5f, 0, 0)).transform;
		tap.secondPos = Make("FingerEnd", hint, new Vector3(1.5f, 0, 0)).transform;
		tap.travelTime = 3;
		// The finger shuttles between the two child points, 3 units apart on x, and travelTime is
		// 3.
		hint.AddComponent<TAPMove>().tap.Add(tap);
		ic.touch = hint;

		// Game
		GameObject gameController = Make("GameController", null, Vector3.zero);
		GameControl gc = gameController.AddComponent<GameControl>();
		gc.gameInterface = ic;
		gc.bgList.Add(background);
		gc.maxBlock = 6;
		gc.blockSize = 1.2f;
		gc.offset = new Vector2(0, -3.6f);
		gc.temps = 12;
		gc.tempsLeft = 6;
		gc.addTime = 0.2f;
		gc.fallBreakSpeed = 20;
		// BlockManager shares the controller object with GameControl. It takes ordinary blocks and
		// danger blocks as separate lists, and takes the two bonus prefabs.
		BlockManager bm = gameController.AddComponent<BlockManager>();
		bm.blocks.Add(normal);
		bm.blocks.Add(hard);
		bm.dangerBlocks.Add(dangerLeft);
		bm.dangerBlocks.Add(dangerRight);
		bm.Bonus.Add(coin);
		bm.Bonus.Add(fury);
		bm.furyRange = new Enums.t_range { min = 8, max = 12 };
		bm.multiWait = 10;
		bm.startBonusWait = 3;
		bm.coinRate = 1;
		bm.normalRate = 1;
		bm.bonusPreInstance = 10;
		SoundEffect gameSound = gameController.AddComponent<SoundEffect>();
		gameSound.effects.Add(Sound(Enums.e_soundCategory.EXPLOSION, "Crack", 0.3f, false, 3));
		gameSound.effects.Add(Sound(Enums.e_soundCategory.GAMEOVER, "GameOver", 1.5f, false, 1));
		EmitParticles gameParticles = gameController.AddComponent<EmitParticles>();
		// The same particle prefab is registered twice, once for the NONE category and once for
		// GAMEOVER, each with its own count. The burst effect below is registered the same way.
		Effects(gameParticles, particle, Enums.e_soundCategory.NONE, 3);
		Effects(gameParticles, particle, Enums.e_soundCategory.GAMEOVER, 1);
		BurstEffect gameBurst = gameController.AddComponent<BurstEffect>();
		Effects(gameBurst, splash, Enums.e_soundCategory.NONE, 3);
		Effects(gameBurst, splash, Enums.e_soundCategory.GAMEOVER, 1);

		// At z 5 the panel lies behind every button, which sit at z 0 or less. Its 8 x 12 collider
		// covers the whole 6 x 10 view with a margin, so a press that misses the buttons lands
		// here. Player's "tap left" touches screen x 480 * 0.25 = 120, which is world x -1.5, near
		// the -1.3 hot spot.
		GameObject touchPanel = Make("TouchPanel", gameController, new Vector3(0, 0, 5));
		touchPanel.AddComponent<BoxCollider2D>().size = new Vector2(8, 12);
		SetLocation locate = touchPanel.AddComponent<SetLocation>();
		locate.receiverObject = gameController;
		locate.HotSpot.Add(new Vector2(-1.3f, -2.6f));
		locate.HotSpot.Add(new Vector2(1.3f, -2.6f));

		// Player finds this object by name and reads its CharacterControl for the hero's facing
		// and fury.
		GameObject characterController = Make("CharacterController", gameController, Vector3.zero);
		characterController.tag = "CharacterController";
		CharacterControl cc = characterController.AddComponent<CharacterControl>();
		cc.character = hero;
		cc.triggerStrike = "Strike";
		cc.furyDelay = 0.2f;
		// Each skin's art and price come from the same position. Squire costs 0, Knight 150 and
		// King 9999999.
		cc.characterSkins.Add(Skin("Squire", arts[0], 0));
		cc.characterSkins.Add(Skin("Knight", arts[1], 150));
		cc.characterSkins.Add(Skin("King", arts[2], 9999999));
		Effects(characterController.AddComponent<EmitParticles>(), particle, Enums.e_soundCategory.NONE, 1);
		// The link is set only now, because the CharacterControl did not exist when GameControl
		// was made.
		gc.character = cc;

		// Music
		GameObject music = Make("Music", null, Vector3.zero);
		SoundEffect musicSound = music.AddComponent<SoundEffect>();
		// A volume of 0.6 differs from 1, so Player lists these clips as "MenuTheme (volume 0.6)"
		// and "GameTheme (volume 0.6)".
		musicSound.effects.Add(Sound(Enums.e_soundCategory.MENU, "MenuTheme", 60, true, 1, 0.6f));
		musicSound.effects.Add(Sound(Enums.e_soundCategory.AMBIANT, "GameTheme", 90, true, 1, 0.6f));

		// Menus
		GameObject menuController = Make("MenuController", null, Vector3.zero);
		MenuControl mc = menuController.AddComponent<MenuControl>();
		ChangeControl change = menuController.AddComponent<ChangeControl>();
		mc.gameControl = gc;
		// The pause button was made with the interface, before menuController existed, so its
		// message is wired here.
		OnPress(pauseButton, menuController, MenuControl.e_message.Pause);

		// At z -3 the main menu sits in front of the interface at z -2, and the pause and
		// game-over panels at z -4 sit in front of both.
		GameObject mainMenu = Make("MainMenu", null, new Vector3(0, 0, -3));
		mc.mainMenu.Add(mainMenu);
		GameObject play = OnPress(Button("Play", mainMenu, new Vector3(0, 1.2f, 0), new Vector2(2.4f, 1)), menuController, MenuControl.e_message.Play);
		play.AddComponent<ButtonReaction>();
		SoundEffect click = play.AddComponent<SoundEffect>();
		click.effects.Add(Sound(Enums.e_soundCategory.BUTTON_PRESS, "ButtonDown", 0.1f, false, 1));
		click.effects.Add(Sound(Enums.e_soundCategory.BUTTON_RELEASE, "ButtonUp", 0.1f, false, 1));
		OnPress(Button("Character", mainMenu, new Vector3(0, 0, 0), new Vector2(2.4f, 1)), menuController, MenuControl.e_message.Character).AddComponent<ButtonReaction>();
		OnPress(Button("MoreApps", mainMenu, new Vector3(-1.5f, -1.4f, 0), new Vector2(1.6f, 0.8f)), menuController, MenuControl.e_message.MoreApps);
		GameObject video = OnPress(Button("Video", mainMenu, new Vector3(1.5f, -1.4f, 0), new Vector2(1.6f, 0.8f)), menuController, MenuControl.e_message.Video);
		video.AddComponent<PlatformSelector>();

		GameObject pauseMenu = Make("PauseMenu", null, new Vector3(0, 0, -4));
		Text("PausedText", pauseMenu, new Vector3(0, 1.5f, 0), Enums.e_fontType.T_White, "Paused");
		// Resume sends the same Pause message as the in-game PauseButton.
		OnPress(Button("Resume", pauseMenu, Vector3.zero, new Vector2(2.4f, 1)), menuController, MenuControl.e_message.Pause);
		// The panel is hidden only after its children are built, so they start hidden with it.
		pauseMenu.SetActive(false);
		mc.pauseMenu = pauseMenu;

		GameObject gameOver = Make("GameOver", null, new Vector3(0, 0, -4));
		GameOverControl goc = gameOver.AddComponent<GameOverControl>();
		// Both headings share one spot. Player reports "died" when DiedScreen is active and "time
		// up" otherwise.
		goc.gameOverTimeUp = Text("TimeUpScreen", gameOver, new Vector3(0, 2.5f, 0), Enums.e_fontType.T_Yellow, "Time up!");
		goc.gameOverDied = Text("DiedScreen", gameOver, new Vector3(0, 2.5f, 0), Enums.e_fontType.T_Red, "You died!");
		goc.TextScoreActual = Text("ScoreText", gameOver, new Vector3(0, 1.2f, 0), Enums.e_fontType.T_White, "0");
		goc.TextScoreBest = Text("BestText", gameOver, new Vector3(0, 0.4f, 0), Enums.e_fontType.T_Yellow, "0");
		OnPress(Button("Restart", gameOver, new Vector3(-1.2f, -1, 0), new Vector2(2, 1)), menuController, MenuControl.e_message.Restart).AddComponent<ButtonReaction>();
		OnPress(Button("Menu", gameOver, new Vector3(1.2f, -1, 0), new Vector2(2, 1)), menuController, MenuControl.e_message.Menu).AddComponent<ButtonReaction>();
		gameOver.SetActive(false);
		mc.gameOverMenu = gameOver;

		// Character menu, off to the right: the camera moves there while it is open.
		change.bkg = characterBackground;
		change.comingSoonIcon = comingSoon;
		change.textComingSoon = "More heroes soon";
		change.bonusName = "Crystals";
		// The spot keeps the main camera's y and z and moves only x, from 0 to 20.
		change.cameraPosition = Make("CharacterCameraSpot", null, new Vector3(20, 0, -10)).transform;
		change.posMiddle = new Vector2(20, 0.8f);
		change.widthOffset = 2;
		change.smoothSpeed = 10;
		change.artHeightOffset = 1.2f;
		change.inAppHeightOffset = 0.6f;
		change.alphaValue = 0.5f;
		change.showArt = true;
		ChangeControl.s_inApp pack = new ChangeControl.s_inApp();
		pack.skuIndex = 0;
		pack.crystals = 1000;
		pack.icon = crystalPack;
		change.inAppItem.Add(pack);
		// These buttons have no parent, so their positions are in world space. LeftArrow and
		// RightArrow sit at x 18 and 22, which is 2 either side of posMiddle, and at z -3.
		GameObject left = OnPress(Button("LeftArrow", null, new Vector3(18, 0.5f, -3), new Vector2(1, 1)), menuController, MenuControl.e_message.Left);
		GameObject right = OnPress(Button("RightArrow", null, new Vector3(22, 0.5f, -3), new Vector2(1, 1)), menuController, MenuControl.e_message.Right);
		GameObject back = OnPress(Button("BackButton", null, new Vector3(18, 4, -3), new Vector2(1.2f, 0.8f)), menuController, MenuControl.e_message.Back);
		GameObject ok = OnPress(Button("OkButton", null, new Vector3(20, -3, -3), new Vector2(2, 1)), menuController, MenuControl.e_message.Select);
		Text("OkText", ok, Vector3.zero, Enums.e_fontType.T_OK, "Ok");
		change.returnButton = ok;
		// Shown instead of the OK button when the selection cannot be had.
		change.lockButton = Button("LockButton", null, new Vector3(20, -3, -3), new Vector2(2, 1));
		GameObject panelBoard = Make("PanelBoard", null, new Vector3(20, -1.6f, -3));
		change.panelText = Text("PanelText", panelBoard, Vector3.zero, Enums.e_fontType.T_White, "");
		// Each of these four items gets a MenuMover and goes into ChangeControl's menu list.
		foreach (GameObject item in new GameObject[] { left, right, back, panelBoard })
		{
			item.AddComponent<MenuMover>();
			change.menu.Add(item);
		}

		// MainControl is given its four objects only once all of them exist.
		mainControl.GameController = gameController;
		mainControl.MenuController = menuController;
		mainControl.GameInterface = gui;
		mainControl.Music = music;
		mc.mainControl = mainControl;

		// Social: leaderboards and achievements, Twitter, Facebook, links
		GameObject service = Make("GameService", null, Vector3.zero);
		GameService gs = service.AddComponent<GameService>();
		// Id passes the same string as both CrossId arguments and keeps the display name in mName.
		gs.LeaderBoards.Add(Id("Score", "lb_score"));
		gs.LeaderBoards.Add(Id("TotalScore", "lb_total_score"));
		AchievementUnlocker unlocker = service.AddComponent<AchievementUnlocker>();
		// Each goal adds an unlocker entry and a GameService achievement with the same name. Goal
		// 10, for example, gives "Score10" in both lists, with the id "ach_score_10".
		foreach (int goal in new int[] { 10, 50 })
		{
			unlocker.scoreAchievements.Add(new AchievementUnlocker.s_goal { name = "Score" + goal, goal = goal });
			gs.Achievements.Add(Id("Score" + goal, "ach_score_" + goal));
		}
		foreach (int goal in new int[] { 100, 1000 })
		{
			unlocker.totalAchievements.Add(new AchievementUnlocker.s_goal { name = "Total" + goal, goal = goal });
			gs.Achievements.Add(Id("Total" + goal, "ach_total_" + goal));
		}
		foreach (string skin in new string[] { "Knight", "King" })
		{
			unlocker.characterAchievements.Add("Buy" + skin);
			// The skin name is lowercased for the id, so Knight gives "ach_buy_knight".
			gs.Achievements.Add(Id("Buy" + skin, "ach_buy_" + skin.ToLowerInvariant()));
		}

		GameObject twitter = Make("TwitterManager", null, Vector3.zero);
		TwitterManager tm = twitter.AddComponent<TwitterManager>();
		tm.key = "example-consumer-key";
		tm.secret = "example-consumer-secret";

		GameObject facebook = Make("FacebookManager", null, Vector3.zero);
		facebook.AddComponent<FacebookManager>();

		// The columns are 1.2 apart and the rows 1.0 apart. With buttons 1.1 x 0.9 in size, that
		// leaves a gap of 0.1 on each axis.
		float[] column = { -2.4f, -1.2f, 0, 1.2f, 2.4f };
		float[] row = { -2.6f, -3.6f, -4.6f };
		Vector2 small = new Vector2(1.1f, 0.9f);
		GameService.e_message[] messages = {
			GameService.e_message.ShowLeaderBoards, GameService.e_message.ShowAchievements,
			GameService.e_message.Connect, GameService.e_message.Disconnect };
		string[] names = { "Leaderboards", "Achievements", "Connect", "Disconnect" };
		// The messages and names arrays are aligned by index, and the buttons fill columns 0 to 3
		// of the top row.
		for (int i = 0; i < messages.Length; i++)
		{
			SocialButtonMessage sbm = Button(names[i], mainMenu, new Vector3(column[i], row[0], 0), small).AddComponent<SocialButtonMessage>();
			sbm.socialMessage = messages[i];
			sbm.receiverObject = service;
		}
		// NoAdsIcon takes the fifth column of the top row. It has only a renderer and no collider.
		GameObject noAds = Make("NoAdsIcon", mainMenu, new Vector3(column[4], row[0], 0));
		noAds.AddComponent<MeshRenderer>();
		SpriteState adsState = noAds.AddComponent<SpriteState>();
		adsState.saveData = "AdRemover";
		// Its states are a protected serialized list, which Unity fills from the scene file.
		Type stateType = typeof(SpriteState).GetNestedType("s_states", BindingFlags.NonPublic);
		IList states = (IList)typeof(SpriteState).GetField("states", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(adsState);
		// Two entries are added in order, false first and then true. The material is named
		// AdsRemoved for false and AdsShown for true.
		foreach (bool state in new bool[] { false, true })
		{
			object entry = Activator.CreateInstance(stateType);
			Material mat = new Material();
			mat.name = state ? "AdsShown" : "AdsRemoved";
			// GetField with no flags finds only public instance fields, so mat and state must be
			// public on the nested type.
			stateType.GetField("mat").SetValue(entry, mat);
			stateType.GetField("state").SetValue(entry, state);
			states.Add(entry);
		}

		// The three link buttons fill columns 0 to 2 of the second row. Their names come from the
		// enum, as in "FacebookLink".
		SocialLinks.e_social[] socials = { SocialLinks.e_social.Facebook, SocialLinks.e_social.Twitter, SocialLinks.e_social.NewsLetter };
		for (int i = 0; i < socials.Length; i++)
		{
			GameObject link = Button(socials[i] + "Link", mainMenu, new Vector3(column[i], row[1], 0), small);
			link.AddComponent<SearchLinkInfos>().linkAddress = LinkAddress();
			SocialLinks sl = link.AddComponent<SocialLinks>();
			sl.social = socials[i];
			// Each link sends its messages to its own object, the one that also holds
			// SearchLinkInfos.
			sl.receiverObject = link;
		}
		TwitterBtn login = Button("TwitterLogin", mainMenu, new Vector3(column[3], row[1], 0), small).AddComponent<TwitterBtn>();
		login.message = TwitterManager.e_message.NewUser;
		login.receiverObject = twitter;
		TwitterBtn tweet = Button("TwitterTweet", mainMenu, new Vector3(column[4], row[1], 0), small).AddComponent<TwitterBtn>();
		tweet.message = TwitterManager.e_message.Tweet;
		tweet.additionalText = "Just broke a new record!";
		tweet.receiverObject = twitter;

		// The three Facebook buttons fill columns 0 to 2 of the third row, and only the SendPost
		// button gets a post.
		FacebookManager.e_message[] facebookMessages = { FacebookManager.e_message.Login, FacebookManager.e_message.Logout, FacebookManager.e_message.SendPost };
		string[] facebookNames = { "FacebookLogin", "FacebookLogout", "FacebookShare" };
		for (int i = 0; i < facebookMessages.Length; i++)
		{
			FacebookBtn fb = Button(facebookNames[i], mainMenu, new Vector3(column[i], row[2], 0), small).AddComponent<FacebookBtn>();
			fb.message = facebookMessages[i];
			fb.receiverObject = facebook;
			if (facebookMessages[i] == FacebookManager.e_message.SendPost)
				fb.post = new FacebookManager.s_Feed("", "https://example.com/", "Blocks", "A new record", "Just broke a new record!");
		}
	}

	/// <summary>
	/// The parent is set before localPosition, so the position is relative to the parent. With no
	/// parent it is a world position.
	/// </summary>
	static GameObject Make(string name, GameObject parent, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		return go;
	}

	// A prefab: parented under the inactive root before any component is added, so it never runs.
	static GameObject Prefab(string name, Vector3 position)
	{
		return Make(name, Host.PrefabRoot, position);
	}

	/// <summary>
	/// The collider takes the given size, which sets the area a press can hit.
	/// </summary>
	static GameObject Button(string name, GameObject parent, Vector3 localPosition, Vector2 size)
	{
		GameObject go = Make(name, parent, localPosition);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<BoxCollider2D>().size = size;
		return go;
	}

	/// <summary>
	/// Returns the same object so a call can be chained with AddComponent, as the menus do.
	/// </summary>
	static GameObject OnPress(GameObject go, GameObject menuController, MenuControl.e_message message)
	{
		MenuButton button = go.AddComponent<MenuButton>();
		button.message = message;
		button.receiverObject = menuController;
		return go;
	}

	/// <summary>
	/// The text's look comes from the FontState type, which matches an entry added to FontManager.
	/// </summary>
	static GameObject Text(string name, GameObject parent, Vector3 localPosition, Enums.e_fontType type, string text)
	{
		GameObject go = Make(name, parent, localPosition);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<TextMesh>().text = text;
		go.AddComponent<FontState>().fontType = type;
		return go;
	}

	/// <summary>
	/// Blocks sit at z 1, behind bonuses at z 0.5. Every block gets hot spots at x -1.1 and x 1.1.
	/// </summary>
	static GameObject Block(string name, bool danger, bool faceRight, int pdv)
	{
		GameObject block = Prefab(name, new Vector3(0, 0, 1));
		block.AddComponent<MeshRenderer>();
		BlockState bs = block.AddComponent<BlockState>();
		bs.isDanger = danger;
		bs.faceRight = faceRight;
		bs.pdv = pdv;
		bs.HotSpot.Add(new Vector2(-1.1f, 0));
		bs.HotSpot.Add(new Vector2(1.1f, 0));
		if (danger)
		{
			// The mouth is placed on the side the block faces, at x 0.8 for right or -0.8 for
			// left. The tongue goes further out, at 0.8 * 1.3 = 1.04.
			float side = faceRight ? 0.8f : -0.8f;
			GameObject mouth = Make("SideMouth", block, new Vector3(side, 0, -0.1f));
			mouth.AddComponent<MeshRenderer>();
			mouth.AddComponent<Animator>();
			mouth.AddComponent<AnimationEvent>();
			GameObject tongue = Make("SideTongue", block, new Vector3(side * 1.3f, -0.1f, -0.1f));
			tongue.AddComponent<MeshRenderer>();
			tongue.AddComponent<Animator>();
		}
		return block;
	}

	static CharacterControl.s_skin Skin(string name, GameObject art, int price)
	{
		CharacterControl.s_skin skin = new CharacterControl.s_skin();
		skin.name = name;
		// The sprite name is the skin name.
		skin.nameSprites = name;
		skin.art = art;
		skin.price = price;
		return skin;
	}

	/// <summary>
	/// Every effect added here shares one offset of (0, 0, -0.5) and the LEFT direction. Only the
	/// object, category and count differ between calls.
	/// </summary>
	static void Effects(iEffects target, GameObject obj, Enums.e_soundCategory category, int count)
	{
		iEffects.s_effects e = new iEffects.s_effects();
		e.obj = obj;
		e.pos = new Vector3(0, 0, -0.5f);
		e.direction = Enums.e_pos.LEFT;
		e.category = category;
		e.instNb = count;
		target.effects.Add(e);
	}

	/// <summary>
	/// Volume defaults to 1, and Player leaves the volume out of its sound line at that value.
	/// </summary>
	static SoundEffect.s_audio Sound(Enums.e_soundCategory category, string clip, float length, bool loop, int instances, float volume = 1)
	{
		SoundEffect.s_audio a = new SoundEffect.s_audio();
		a.category = category;
		a.clip = new AudioClip();
		a.clip.name = clip;
		a.clip.length = length;
		a.volume = volume;
		a.loop = loop;
		a.instances = instances;
		return a;
	}

	static FontManager.s_font FontOf(Enums.e_fontType type, Color color)
	{
		FontManager.s_font f = new FontManager.s_font();
		f.font = new Font();
		// The font is named after its type, as in "FontT_Red".
		f.font.name = "Font" + type;
		f.font.material = new Material();
		f.characterSize = 0.1f;
		f.fontSize = 48;
		f.color = color;
		f.type = type;
		return f;
	}

	static SbSocial.CrossId Id(string name, string googleId)
	{
		SbSocial.CrossId id = new SbSocial.CrossId(googleId, googleId);
		id.mName = name;
		return id;
	}
}

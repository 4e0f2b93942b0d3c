/*
 * Builds the main menu scene, and the depot inside it, in code. Audio comes first, then a camera
 * carrying disabled blur and tween effects. Next come the UI root with statistics, scores, the
 * skin changer and cut scenes, and then a MenuController wired to all of these. After that the
 * reward timer, daily contract and sound settings are added. Depot runs last, followed by
 * Services. Most components have their arrays sized before Fill, and the objects Fill leaves set
 * are then switched off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// The main menu scene (0).
public static partial class Scenes {
	// ---------- 0: menu ----------

	static void Menu() {
		Skills();
		Add<MusicPlayer>("MusicPlayer").GetComponent<AudioSource>().clip = Clip("music", 10f);
		Sounds();
		var menuMusic = Add<MenuMusic>("MenuMusic");
		Add<AudioSource>("ambience", menuMusic.transform).clip = Clip("ambience", 10f);

		var cam = Add<Camera>("Main Camera", null, 0, 2, -10);
		cam.tag = "MainCamera";
		var blur = cam.gameObject.AddComponent<BlurOptimized>();
		// The blur, position tween and rotation tween all start disabled and are handed to the
		// MenuController below.
		blur.enabled = false;
		var tweenCam = cam.gameObject.AddComponent<TweenPosition>();
		tweenCam.enabled = false;
		var rotationCam = cam.gameObject.AddComponent<TweenRotation>();
		rotationCam.enabled = false;

		var ui = Obj("UI Root");
		ui.AddComponent<UIRoot>();
		var chooseGUI = Obj("TrainChooseGUI", ui.transform);
		// These two hidden objects are shared: both the cut scenes and the menu controller get
		// them.
		chooseGUI.SetActive(false);
		var next = Obj("NextButton", ui.transform);
		next.SetActive(false);

		var stats = Filled<StatisticPlayer>("StatisticPlayer", ui.transform);
		// Four slots are made per array. Every image in all four arrays is hidden after Fill.
		stats.Pers = new Image[4]; stats.ZvanieStatisticWindow = new Image[4]; stats.ZvanieMain = new Image[4]; stats.Avatar = new Image[4];
		Fill(stats);
		stats.InfoWindow.SetActive(false);
		foreach (Image[] badges in new[] { stats.Pers, stats.ZvanieStatisticWindow, stats.ZvanieMain, stats.Avatar })
			foreach (Image badge in badges) badge.enabled = false;

		var scores = Add<MenuScores>("MenuScores", ui.transform);
		scores.enabledLogoMap = new GameObject[4];
		// LockImage is created before Fill and hidden after it. BlockText and the LocalizatorMenu
		// Lock label are parented under it, so they are hidden with it.
		scores.LockImage = Obj("MenuScores.LockImage", scores.transform);
		scores.BlockText = Add<UILabel>("MenuScores.BlockText", scores.LockImage.transform);
		Fill(scores);
		scores.LockImage.SetActive(false);

		Filled<InfoTrainsData>("InfoTrainsData", ui.transform);
		Filled<ScrollAutoTrain>("ScrollAutoTrain", ui.transform);

		var skin = Add<ChangeSkinTrain>("ChangeSkinTrain", ui.transform);
		for (int i = 0; i < 4; i++) {
			// Model i stands at x 20*i (0, 20, 40, 60) with trainMaterials[i]. Its cut-scene item
			// and camera position below use the same x.
			var model = Add<Renderer>("TrainModel" + i, null, 20 * i, 0, 0);
			model.sharedMaterial = trainMaterials[i];
			skin.MainVagon[i] = model;
		}
		// Clone gives the skin changer its own array, so writes to it leave skins untouched.
		skin.mVagonTexture = (Texture[])skins.Clone();
		skin.AllColors = new Color32[17];
		// This makes 17 colours from red to blue at i/16: i 0 is red, i 8 is (0.5, 0, 0.5) and i
		// 16 is blue.
		for (int i = 0; i < 17; i++) skin.AllColors[i] = Color.Lerp(Color.red, Color.blue, i / 16f);
		Fill(skin);

		var cut = Add<CutScenesMenu>("CutScenesMenu");
		for (int i = 0; i < 4; i++) {
			cut.cameraItems[i] = Add<CutSceneItem>("CutSceneItem" + i, null, 20 * i, 0, 0);
			// Each item gets three disabled cameras at local x 0, 1 and 2.
			for (int k = 0; k < 3; k++) Add<Camera>("CutCam" + k, cut.cameraItems[i].transform, k, 3, -5).enabled = false;
		}
		cut.MainCam = cam.gameObject;
		cut.TrainChooseGUI = chooseGUI;
		cut.NextButton = next;
		Fill(cut);
		cut.Black.enabled = false;

		// Off the UI root, which OpenInfoScroll hides for the cut-scene while the info scroll and its close button stay.
		var menu = Add<MenuController>("MenuController");
		menu.CutSceneScript = cut;
		menu.scoresController = scores;
		menu.TrainChooseGUI = chooseGUI;
		menu.NextButton = next;
		menu.UIRoot = ui;
		menu.CameraTransform = cam.transform;
		menu.tweenCam = tweenCam;
		menu.rotationCam = rotationCam;
		menu.blurEffect = blur;
		menu.levelPointFrom = Obj("LevelPointFrom").transform;
		menu.levelPointTo = Obj("LevelPointTo", null, 0, 1, 0).transform;
		// Each camera position is at x 20*i, 8 m in front of train model i.
		for (int i = 0; i < 4; i++) menu.posCam[i] = Obj("PosCam" + i, null, 20 * i, 2, -8).transform;
		menu.LensTrains = new GameObject[4];
		menu.logosTrains = new Image[4];
		menu.Helps = new GameObject[2];
		menu.MapsContainer = Obj("MapsContainer", ui.transform);
		menu.MapsContainer.AddComponent<TweenAlpha>().enabled = false;
		menu.MapsContainer.SetActive(false);
		menu.gpB = Filled<GirlPlayButtonControl>("GirlPlayButtonControl", ui.transform);
		Fill(menu);
		// These panels, tweens and scales are all switched off once Fill(menu) has set them.
		foreach (GameObject go in new[] { menu.CanvasSelectTrains, menu.CanvasSelectMaps, menu.InfoTrainButton, menu.InfoScroll, menu.InfoBtn,
				menu.TrainsUI, menu.CloseInfo, menu.SettingsPanel, menu.NextBtnMap })
			go.SetActive(false);
		foreach (UITweener tween in new UITweener[] { menu.handle, menu.BackTween, menu.Girl, menu.LogoGame, menu.HelpTween, menu.YourProfile })
			tween.enabled = false;
		foreach (TweenScale scale in menu.trainScale) scale.enabled = false;
		menu.Mph.color = new Color(1f, 1f, 1f, 0.5f);
		menu.gpB.GirlActionBtn.SetActive(false);
		chooseGUI.AddComponent<SwipeMenu>();
		// The stats window takes menu.TrainsUI, so these assignments must follow Fill(menu).
		stats.Canvas = ui;
		stats.Menu = menu.TrainsUI;

		var reward = Filled<RewardedStat>("RewardedStat", ui.transform);
		reward.Pers = new Image[4];
		Fill(reward);
		reward.WindowReward.SetActive(false);
		var timer = Add<timerContent>("timerContent", ui.transform);
		var rewardButton = Add<UIButton>("RewardButton", ui.transform);
		// The reward button opens the reward window, and the same button is the timer's
		// ActiveButton.
		rewardButton.onClick.Add(new EventDelegate(reward, "OpenWindow"));
		timer.ActiveButton = rewardButton.gameObject;
		timer.TimerObj = Obj("timerContent.TimerObj", timer.transform);
		timer.textTimer = Add<Text>("timerContent.textTimer", timer.TimerObj.transform);
		Fill(timer).TimerObj.SetActive(false);
		var texts = Add<LocalizatorMenu>("LocalizatorMenu", ui.transform);
		texts.Lock = Add<UILabel>("LocalizatorMenu.Lock", scores.LockImage.transform);
		Fill(texts);
		Filled<InputName>("InputName", ui.transform);
		var moreGames = Filled<MGC>("MGC", ui.transform);
		// The contract hides the main screen's own buttons while it is open.
		var daily = Add<DailyContract>("DailyContract", ui.transform);
		// The four entries are the girl play button, the stats LevelTop, the reward button and the
		// more-games button.
		daily.GuiContainer = new[] { menu.gpB.gameObject, stats.LevelTop, rewardButton.gameObject, moreGames.MGButton };
		Fill(daily);
		daily.Menu.SetActive(false);
		daily.AgreeImage.SetActive(false);
		daily.ResumeButton.SetActive(false);
		menu.DailyContract = daily.DailyButton;
		// The sound and music controls sit on the menu itself: nothing in the code opens SettingsPanel (NGUI did).
		var settings = Add<GameSettingPanel>("GameSettingPanel", ui.transform);
		Fill(settings);
		// Each slider change calls the matching volume setter on the settings panel.
		settings.Music.onChange.Add(new EventDelegate(settings, "SetMusicVolume"));
		settings.Sound.onChange.Add(new EventDelegate(settings, "SetSoundVolume"));
		var bar = Add<UISlider>("SoundMusicBar", ui.transform);
		bar.foregroundWidget = Add<UISprite>("SoundMusicBar.foreground", bar.transform);
		Fill(bar.gameObject.AddComponent<SoundMusicBar>());
		Add<Slider>("NewSoundMusicBar", ui.transform).gameObject.AddComponent<NewSoundMusicBar>();
		Filled<UISoundButton>("UISoundButton", ui.transform);
		var soundButtons = Filled<MenuButtonSounds>("MenuButtonSounds", ui.transform);
		soundButtons.EnableBtn.SetActive(false);
		soundButtons.DisableBtn.SetActive(false);
		Depot(ui.transform);
		Services("menu", ui.transform);
	}

	// ---------- the depot, in the same scene ----------

	static void Depot(Transform ui) {
		// The depot stands at x 100, away from the menu models at x 0 to 60.
		var depo = Add<DepoController>("Depot", null, 100, 0, 0);
		depo.spawnVagons = true;
		// Prices are indexed by model and map 0 to 3, and the first entry of each is free.
		depo.trainPrices = new[] { 0, 50, 150, 300 };
		depo.levelPrices = new[] { 0, 100, 200, 300 };
		depo.levelTextures = new Texture2D[4];
		for (int i = 0; i < 4; i++) {
			// Depot cars are built with boarding false, so they have no door targets or seats.
			depo.trainPrefabs.Add(EngineHost.Prefab(MakeTrain(i, true, boarding: false)));
			depo.vagonPrefabs.Add(EngineHost.Prefab(MakeTrain(i, false, boarding: false)));
			depo.levelTextures[i] = new Texture2D(4, 4) { name = "Map" + i };
		}
		Fill(depo);

		var mm = Add<MainMenu>("MainMenu", ui);
		mm.buyButton = Add<UIWidget>("MainMenu.buyButton", mm.transform);
		mm.buyLabel = Add<UILabel>("MainMenu.buyLabel", mm.buyButton.transform);
		mm.garageButtons = new UIButton[3];
		mm.mapButtons = new UIButton[3];
		// PlayButton goes onto the play button that Fill(mm) leaves set.
		Fill(mm).playButton.gameObject.AddComponent<PlayButton>();

		var newMenu = Add<NewMainMenu>("NewMainMenu");
		newMenu.buy = Obj("NewMainMenu.buy", newMenu.transform);
		newMenu.buyText = Add<Text>("NewMainMenu.buyText", newMenu.buy.transform);
		newMenu.trains = new GameObject[4];
		newMenu.maps = new GameObject[4];
		Fill(newMenu);
	}
}

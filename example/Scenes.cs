using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The host's part: the game's scenes built in code, as Unity's scene files would hold them, in build
/// order (0 menu, 1 game, 2 loading, 3-6 game0..game3). Gameplay references are set by hand; Fill gives
/// still-unset display fields (labels, texts, images, tweens, panels, sources) fresh objects.
/// </summary>
public static class Scenes {
	// Assets shared by every scene, as one Unity project's assets are.
	public static readonly Material[] trainMaterials = new Material[4];
	public static readonly Texture[] skins = new Texture[16];
	static readonly string[] clipNames = { "click", "train_pneumo", "trainArrive", "trainOut" };

	static Scenes() {
		for (int i = 0; i < 4; i++) trainMaterials[i] = new Material(Shader.Find("Standard")) { name = "Train" + i };
		for (int i = 0; i < 16; i++) skins[i] = new Texture2D(4, 4) { name = "Skin" + i };
	}

	public static void Register() {
		EngineHost.RegisterScene("menu", Menu);
		EngineHost.RegisterScene("game", () => Level(0, true));
		EngineHost.RegisterScene("loading", Loading);
		for (int i = 0; i < 4; i++) {
			int map = i;
			EngineHost.RegisterScene("game" + i, () => Level(map, false));
		}
	}

	// ---------- building helpers ----------

	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) {
		var go = new GameObject(name);
		if (parent) go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component {
		return Obj(name, parent, x, y, z).AddComponent<T>();
	}

	static BoxCollider Box(GameObject go, Vector3 size, bool trigger) {
		var box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	static bool Display(Type t) {
		return t == typeof(GameObject) || typeof(UIWidget).IsAssignableFrom(t) || typeof(UITweener).IsAssignableFrom(t)
			|| typeof(Graphic).IsAssignableFrom(t) || typeof(Selectable).IsAssignableFrom(t) || typeof(UIProgressBar).IsAssignableFrom(t)
			|| t == typeof(UIButton) || t == typeof(ScrollRect) || t == typeof(AudioSource) || t == typeof(Animator)
			|| t == typeof(Camera) || t == typeof(CanvasGroup) || t == typeof(Texture) || t == typeof(AudioClip) || t == typeof(UIRoot);
	}

	static object Make(Type t, string name, Transform parent) {
		if (t == typeof(Texture)) return new Texture2D(4, 4) { name = name };
		if (t == typeof(AudioClip)) return AudioClip.Create(name, 44100, 1, 44100, false);
		var go = Obj(name, parent);
		if (t == typeof(GameObject)) return go;
		Component c = go.AddComponent(t == typeof(UITweener) ? typeof(TweenAlpha) : t);
		if (c is ScrollRect scroll) scroll.horizontalScrollbar = go.AddComponent<Scrollbar>();
		if (c is AudioSource source) {
			source.playOnAwake = false;
			source.clip = (AudioClip)Make(typeof(AudioClip), name, null);
		}
		return c;
	}

	/// Gives each still-unset display field of the component a fresh child object.
	public static T Fill<T>(T c) where T : Component {
		for (Type type = c.GetType(); type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
				Type t = f.FieldType;
				if (t.IsArray && Display(t.GetElementType())) {
					var a = (Array)f.GetValue(c);
					for (int i = 0; i < a.Length; i++)
						if (a.GetValue(i) as UnityEngine.Object == null) a.SetValue(Make(t.GetElementType(), type.Name + "." + f.Name + i, c.transform), i);
				} else if (Display(t) && f.GetValue(c) as UnityEngine.Object == null) {
					f.SetValue(c, Make(t, type.Name + "." + f.Name, c.transform));
				}
			}
		return c;
	}

	static T Filled<T>(string name, Transform parent = null) where T : Component { return Fill(Add<T>(name, parent)); }

	static UtilSkill Skills() {
		var skill = Add<UtilSkill>("UtilSkill");
		skill.Check();
		return skill;
	}

	static SoundPlayer Sounds() {
		var player = Add<SoundPlayer>("SoundPlayer");
		player.clips = Array.ConvertAll(clipNames, n => AudioClip.Create(n, 22050, 1, 44100, false));
		return player;
	}

	// ---------- 0: menu ----------

	static void Menu() {
		Skills();
		Add<MusicPlayer>("MusicPlayer").GetComponent<AudioSource>().clip = AudioClip.Create("music", 441000, 1, 44100, false);
		Sounds();
		var menuMusic = Add<MenuMusic>("MenuMusic");
		Add<AudioSource>("ambience", menuMusic.transform).clip = AudioClip.Create("ambience", 441000, 1, 44100, false);

		var cam = Add<Camera>("Main Camera", null, 0, 2, -10);
		cam.tag = "MainCamera";
		var blur = cam.gameObject.AddComponent<BlurOptimized>();
		blur.enabled = false;
		var tweenCam = cam.gameObject.AddComponent<TweenPosition>();
		tweenCam.enabled = false;
		var rotationCam = cam.gameObject.AddComponent<TweenRotation>();
		rotationCam.enabled = false;

		var ui = Obj("UI Root");
		ui.AddComponent<UIRoot>();
		var chooseGUI = Obj("TrainChooseGUI", ui.transform);
		chooseGUI.SetActive(false);
		var next = Obj("NextButton", ui.transform);
		next.SetActive(false);

		var stats = Filled<StatisticPlayer>("StatisticPlayer", ui.transform);
		stats.Pers = new Image[4]; stats.ZvanieStatisticWindow = new Image[4]; stats.ZvanieMain = new Image[4]; stats.Avatar = new Image[4];
		Fill(stats);
		stats.InfoWindow.SetActive(false);

		var scores = Add<MenuScores>("MenuScores", ui.transform);
		scores.enabledLogoMap = new GameObject[4];
		Fill(scores);
		scores.LockImage.SetActive(false);

		Filled<InfoTrainsData>("InfoTrainsData", ui.transform);
		Filled<ScrollAutoTrain>("ScrollAutoTrain", ui.transform);

		var skin = Add<ChangeSkinTrain>("ChangeSkinTrain", ui.transform);
		for (int i = 0; i < 4; i++) {
			var model = Add<Renderer>("TrainModel" + i, null, 20 * i, 0, 0);
			model.sharedMaterial = trainMaterials[i];
			skin.MainVagon[i] = model;
		}
		skin.mVagonTexture = (Texture[])skins.Clone();
		skin.AllColors = new Color32[17];
		for (int i = 0; i < 17; i++) skin.AllColors[i] = Color.Lerp(Color.red, Color.blue, i / 16f);
		Fill(skin);

		var cut = Add<CutScenesMenu>("CutScenesMenu");
		for (int i = 0; i < 4; i++) {
			cut.cameraItems[i] = Add<CutSceneItem>("CutSceneItem" + i, null, 20 * i, 0, 0);
			for (int k = 0; k < 3; k++) Add<Camera>("CutCam" + k, cut.cameraItems[i].transform, k, 3, -5).enabled = false;
		}
		cut.MainCam = cam.gameObject;
		cut.TrainChooseGUI = chooseGUI;
		cut.NextButton = next;
		Fill(cut);
		cut.Black.enabled = false;

		var menu = Add<MenuController>("MenuController", ui.transform);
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
		for (int i = 0; i < 4; i++) menu.posCam[i] = Obj("PosCam" + i, null, 20 * i, 2, -8).transform;
		menu.LensTrains = new GameObject[4];
		menu.logosTrains = new Image[4];
		menu.Helps = new GameObject[2];
		menu.MapsContainer = Obj("MapsContainer", ui.transform);
		menu.MapsContainer.AddComponent<TweenAlpha>().enabled = false;
		menu.MapsContainer.SetActive(false);
		menu.gpB = Filled<GirlPlayButtonControl>("GirlPlayButtonControl", ui.transform);
		Fill(menu);
		foreach (GameObject go in new[] { menu.CanvasSelectTrains, menu.CanvasSelectMaps, menu.InfoTrainButton, menu.InfoScroll, menu.InfoBtn,
				menu.TrainsUI, menu.CloseInfo, menu.SettingsPanel, menu.NextBtnMap })
			go.SetActive(false);
		foreach (UITweener tween in new UITweener[] { menu.handle, menu.BackTween, menu.Girl, menu.LogoGame, menu.HelpTween, menu.YourProfile })
			tween.enabled = false;
		foreach (TweenScale scale in menu.trainScale) scale.enabled = false;
		stats.Canvas = ui;
		stats.Menu = menu.TrainsUI;

		var reward = Filled<RewardedStat>("RewardedStat", ui.transform);
		reward.Pers = new Image[4];
		Fill(reward);
		reward.WindowReward.SetActive(false);
		var timer = Filled<timerContent>("timerContent", ui.transform);
		timer.TimerObj.SetActive(false);
		Filled<LocalizatorMenu>("LocalizatorMenu", ui.transform);
		Filled<InputName>("InputName", ui.transform);
		var daily = Add<DailyContract>("DailyContract", ui.transform);
		daily.GuiContainer = new GameObject[] { chooseGUI };
		Fill(daily);
		daily.Menu.SetActive(false);
		menu.DailyContract = daily.DailyButton;
		Filled<MGC>("MGC", ui.transform);
		var settings = Add<GameSettingPanel>("GameSettingPanel", menu.SettingsPanel.transform);
		Fill(settings);
		settings.Music.onChange.Add(new EventDelegate(settings, "SetMusicVolume"));
		settings.Sound.onChange.Add(new EventDelegate(settings, "SetSoundVolume"));
	}

	// ---------- 2: loading ----------

	static void Loading() {
		Filled<LoadProgressBar>("LoadProgressBar").loadIm.fillAmount = 0f;
		Add<CustomLevelLoader>("CustomLevelLoader");
	}

	// ---------- 1, 3-6: the levels ----------

	static void Level(int map, bool tutorial) {
		Skills();
		Sounds();
		Filled<DoorsSound>("DoorsSound");
		var warnings = Filled<WarningManager>("WarningManager");
		warnings.defaultLifeTime = 5f;
		warnings.warningWindow.SetActive(false);
		var voice = Add<VoiceManager>("VoiceManager");
		voice.gameObject.AddComponent<AudioSource>();
		Fill(voice).MicObj.SetActive(false);

		var ui = Obj("UI Root");
		ui.AddComponent<UIRoot>();
		Add<NGameMenu>("NGameMenu", ui.transform);
		var game = Add<GameController>("GameController");
		game.maxTickets = 5;
		game.vagonCount = 1;
		game.tutorialPassangersTransferedToWin = 10;
		game.passangersTransferedToWin = new[] { 20, 25, 30, 35 };
		game.UI = new GameObject[2];
		Fill(game);
		game.moneyTweensLabel.gameObject.SetActive(false);
		Add<DoorsController>("DoorsController");
		Add<TTriggerManager>("TTriggerManager");
		var speedControl = Add<TrainSpeedControlManager>("TrainSpeedControlManager");
		speedControl.overSpeedFirstTimeDelay = 3f;
		speedControl.overSpeedDelay = 5f;
		speedControl.recomendationSpeed = 10f;
		Filled<UISpeedometer>("UISpeedometer", ui.transform);
		Filled<SignsVizualizer>("SignsVizualizer", ui.transform);
		Filled<UITweenHelper>("UITweenHelper", ui.transform);
		Filled<HelpSpeedUI>("HelpSpeedUI", ui.transform);
		Filled<UISpeedLeveler>("UISpeedLeveler", ui.transform);
		var doorsButton = Add<UIWidget>("UIDoorsButton", ui.transform);
		doorsButton.gameObject.AddComponent<TweenAlpha>().enabled = false;
		Fill(doorsButton.gameObject.AddComponent<UIDoorsButton>());
		Filled<UITickets>("UITickets", ui.transform);
		Filled<UIPassangersCount>("UIPassangersCount", ui.transform);
		var results = Add<UIWidget>("Results", ui.transform);
		Fill(results.gameObject.AddComponent<UICoinCounter>()).Koef.AddComponent<UILabel>().gameObject.AddComponent<TweenAlpha>().enabled = false;
		var endButtons = Add<EndGameNextButton>("EndGameNextButton", ui.transform);
		endButtons.slidersIm = new Image[2];
		Fill(endButtons);
		Filled<Timer>("Timer", ui.transform);
		var stars = Add<StarsLevel>("StarsLevel", ui.transform);
		stars.Star = new TweenAlpha[3];
		Fill(stars);
		var pers = Add<WinLoosePers>("WinLoosePers", ui.transform);
		pers.PersTexture = new UITexture[2]; pers.RankTexture = new UITexture[4]; pers.PersImage = new Texture[4];
		pers.RankText = new LocalizedUILabel[4]; pers.NextRank = new LocalizedUILabel[4];
		Fill(pers);
		pers.LvlUpWindow.AddComponent<TweenAlpha>().enabled = false;
		pers.LvlUpWindow.SetActive(false);
		foreach (NGameMenu.NGameMenuState state in new[] { NGameMenu.NGameMenuState.Pause, NGameMenu.NGameMenuState.Win, NGameMenu.NGameMenuState.Loss }) {
			var shower = Add<NGameMenuStateShower>(state + "Panel", ui.transform);
			shower.showOnlyOn = state;
			shower.objects = new GameObject[1];
			Fill(shower);
		}

		// The route: one line of points along +z, three stations on the right, the last one ending it.
		var route = Add<Route>("Route");
		for (int i = 0; i <= 50; i++) Obj("Point" + i, route.transform, 0, 0, 10 * i);
		route.GetPoints();
		var stations = new List<Station>();
		foreach (float z in new[] { 120f, 300f, 470f }) stations.Add(MakeStation(stations.Count, z, z == 470f));

		var passangers = new PassangerController[2];
		for (int i = 0; i < passangers.Length; i++) passangers[i] = EngineHost.Prefab(MakePassanger(i));
		foreach (Station s in stations) s.passangerPrefabs = passangers;

		var manager = Add<TrainSpawnManager>("TrainSpawnManager");
		manager.NumRouteLevel = map;
		var spawner = Add<TrainSpawner>("TrainSpawner", null, 0, 0, 25);
		spawner.spawnPoint = spawner.transform;
		spawner.firstRoute = route;
		spawner.firstPoint = route.points[4];
		spawner.forward = true;
		for (int i = 0; i < 4; i++) {
			manager.spawners.Add(spawner);
			manager.mainPrefab.Add(EngineHost.Prefab(MakeTrain(i, true)));
			manager.vagonPrefab.Add(EngineHost.Prefab(MakeTrain(i, false)));
		}
		var skins = Add<SkinLoader>("SkinLoader");
		skins.ChangeSkinTrain = manager.mainPrefab.ConvertAll(t => t.GetComponent<Renderer>()).ToArray();

		var cutScene = Add<StartCutScene>("StartCutScene");
		cutScene.MainCam = Add<Camera>("Level Camera", null, 0, 5, -10).gameObject;
		cutScene.MainCam.tag = "MainCamera";
		cutScene.CamsCut = new GameObject[2];
		Fill(cutScene);
		foreach (GameObject c in cutScene.CamsCut) c.SetActive(false);
		if (tutorial) Filled<Tutorial>("Tutorial", ui.transform);
	}

	static Station MakeStation(int index, float z, bool last) {
		var station = Add<Station>("Station" + index, null, 4, 0, z);
		Box(station.gameObject, new Vector3(6, 3, 40), true);
		station.rightDoors = true;
		station.stopForward = last;
		station.colliderSize = new Vector3(4, 1, 30);
		station.stopPositionForward = Obj("StopForward", station.transform, -4, 0, 0).transform;
		station.stopPositionBackward = Obj("StopBackward", station.transform, -4, 0, 0).transform;
		station.stationCamera = Add<Camera>("StationCamera", station.transform, 3, 3, 0);
		station.stationCamera.gameObject.SetActive(false);
		station.spawnPoints = new Transform[3];
		for (int i = 0; i < 3; i++) station.spawnPoints[i] = Obj("SpawnPoint" + i, station.transform, 1, 0, -10 + 10 * i).transform;
		Fill(station);
		foreach (bool enter in new[] { true, false }) {
			var trigger = Add<StationEnter>(enter ? "Enter" : "Exit", station.transform, -4, 0, enter ? -40 : 40);
			trigger.enter = enter;
			trigger.station = station;
			Box(trigger.gameObject, new Vector3(8, 5, 1), true);
		}
		return station;
	}

	static PassangerController MakePassanger(int index) {
		var go = Obj("Passanger" + index);
		go.AddComponent<Rigidbody>().isKinematic = true;
		Box(go, new Vector3(0.5f, 1.8f, 0.5f), false);
		go.AddComponent<AICharacterControl>();
		return go.AddComponent<PassangerController>();
	}

	/// A train car: the head (player) carries the controls and cameras; a wagon follows it.
	static Train MakeTrain(int model, bool head) {
		var train = Add<Train>((head ? "Train" : "Vagon") + model, null, 0, -100, 0);
		var go = train.gameObject;
		train.isPlayer = head;
		train.vagonCapacity = 20;
		train.vagonLink = Obj("VagonLink", go.transform, 0, 0, -21).transform;
		go.AddComponent<Renderer>().sharedMaterial = trainMaterials[model];
		go.AddComponent<Rigidbody>().isKinematic = true;
		Box(go, new Vector3(3, 3, 20), false);

		var follower = go.AddComponent<RouteFollower>();
		follower.target = Obj("Target", go.transform, 0, 0, 10).transform;
		var controller = go.AddComponent<TrainController>();
		controller.follower = follower;
		controller.maxSpeed = 20f + 5f * model;
		controller.acceleration = 0.5f;
		controller.fixY = true;

		var holder = Add<TrainPassangersHolder>("Holder", go.transform);
		holder.capacity = train.vagonCapacity;
		Box(holder.gameObject, new Vector3(2.6f, 3, 18), true);
		for (int i = 0; i < 4; i++) holder.targets.Add(Obj("Seat" + i, holder.transform, 0, 0, -6 + 4 * i).transform);
		train.leftDoors = new Doors[2];
		train.rightDoors = new Doors[2];
		for (int i = 0; i < 2; i++) {
			train.leftDoors[i] = Add<Doors>("LeftDoor" + i, go.transform, -1.5f, 0, -5 + 10 * i);
			train.leftDoors[i].openOffset = new Vector3(0, 0, 1);
			train.rightDoors[i] = Add<Doors>("RightDoor" + i, go.transform, 1.5f, 0, -5 + 10 * i);
			train.rightDoors[i].openOffset = new Vector3(0, 0, 1);
			Add<ExitNode>("ExitLeft" + i, go.transform, -3, 0, -5 + 10 * i).left = true;
			Add<ExitNode>("ExitRight" + i, go.transform, 3, 0, -5 + 10 * i);
		}
		if (!head) return train;

		go.AddComponent<TrainPassangerMood>();
		var lights = go.AddComponent<TrainLights>();
		lights.lights.Add(Add<Light>("Headlight", go.transform, 0, 1, 10));
		lights.Projectors = new GameObject[] { lights.lights[0].gameObject };
		var people = go.AddComponent<PeopleInTrain>();
		people.holderController = holder;
		Fill(people);
		var controls = go.AddComponent<TrainUserControls>();
		controls.pt = people;
		controls.tc = controller;
		controls.camInside = Add<Camera>("CamInside", go.transform, 0, 2, 9);
		controls.CamObjects = new GameObject[7];
		controls.Lights = new GameObject[] { lights.lights[0].gameObject };
		Fill(controls);
		foreach (GameObject c in controls.CamObjects) c.SetActive(false);
		controls.guiCam.SetActive(false);
		return train;
	}
}

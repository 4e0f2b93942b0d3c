/*
 * Builds the loading scene and the levels in code, one component at a time. Loading empties the
 * progress bar, adds the loader and lays out a uGUI loading screen. Level creates the managers and
 * the NGUI widgets under "UI Root", then a two-part route along +z with three stations and a spawn
 * manager holding four train models, and then the cut-scene cameras. It finishes with RouteParts,
 * LevelSounds and LevelEffects. LevelEffects looks up components that Level placed under the UI
 * root, so it must run after that setup. The static clothes and trainMaterials arrays are shared
 * by every passenger and train built here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// The loading scene (2) and the levels (1, 3-6).
public static partial class Scenes {
	// ---------- 2: loading ----------

	static void Loading() {
		// The fill amount is set to 0 before the loader and the loading screen exist, so the bar
		// always starts empty.
		Filled<LoadProgressBar>("LoadProgressBar").loadIm.fillAmount = 0f;
		Add<CustomLevelLoader>("CustomLevelLoader");
		LoadingScreen();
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
		// Tutorial runs need 10 transferred passengers. The other runs have four targets that rise
		// by 5 from 20 to 35.
		game.maxTickets = 5;
		game.vagonCount = 1;
		game.tutorialPassangersTransferedToWin = 10;
		game.passangersTransferedToWin = new[] { 20, 25, 30, 35 };
		// Arrays are sized before Fill runs. A field read right after Fill, here moneyTweensLabel,
		// is then switched off. The same size-then-Fill-then-hide order recurs through this
		// method.
		game.UI = new GameObject[2];
		Fill(game);
		game.moneyTweensLabel.gameObject.SetActive(false);
		Add<DoorsController>("DoorsController");
		Add<TTriggerManager>("TTriggerManager");
		var speedControl = Add<TrainSpeedControlManager>("TrainSpeedControlManager");
		// The first over-speed delay is 3 and later ones are 5, against a recommended speed of 10.
		speedControl.overSpeedFirstTimeDelay = 3f;
		speedControl.overSpeedDelay = 5f;
		speedControl.recomendationSpeed = 10f;
		// The warning lights flash full on and fade over a second.
		var flash = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
		Filled<UISpeedometer>("UISpeedometer", ui.transform).curve = flash;
		Filled<SignsVizualizer>("SignsVizualizer", ui.transform);
		Filled<UITweenHelper>("UITweenHelper", ui.transform);
		var leveler = Filled<UISpeedLeveler>("UISpeedLeveler", ui.transform);
		var help = Add<HelpSpeedUI>("HelpSpeedUI", ui.transform);
		// The help panel's recommendation slider is the leveler's own slider. The train speed
		// slider below takes help.CurrentSpeed, so it is read only after Fill(help).
		help.RecommendSpeed = leveler.recomendedSlider;
		Fill(help);
		var speedSlider = Add<UITrainSpeedSlider>("UITrainSpeedSlider", ui.transform);
		speedSlider.slider = help.CurrentSpeed;
		speedSlider.controlSlider = leveler.slider;
		speedSlider.green = Color.green;
		speedSlider.red = Color.red;
		// The pale colour is white at half alpha.
		speedSlider.pale = new Color(1f, 1f, 1f, 0.5f);
		Fill(speedSlider);
		var doorsButton = Add<UIWidget>("UIDoorsButton", ui.transform);
		// Each TweenAlpha added here starts disabled.
		doorsButton.gameObject.AddComponent<TweenAlpha>().enabled = false;
		Fill(doorsButton.gameObject.AddComponent<UIDoorsButton>());
		Filled<UITickets>("UITickets", ui.transform);
		// This is the same AnimationCurve instance the speedometer got, not a copy.
		Filled<UIPassangersCount>("UIPassangersCount", ui.transform).curve = flash;
		var results = Add<UIWidget>("Results", ui.transform);
		// The chain reaches the coin counter's Koef object after Fill and gives it a label plus a
		// disabled alpha tween.
		Fill(results.gameObject.AddComponent<UICoinCounter>()).Koef.AddComponent<UILabel>().gameObject.AddComponent<TweenAlpha>().enabled = false;
		var endButtons = Add<EndGameNextButton>("EndGameNextButton", ui.transform);
		endButtons.slidersIm = new Image[2];
		// LockedButton and its unlockNext label are created before Fill(endButtons). The button is
		// hidden once Fill is done.
		endButtons.LockedButton = Obj("EndGameNextButton.LockedButton", endButtons.transform);
		endButtons.unlockNext = Add<LocalizedUILabel>("EndGameNextButton.unlockNext", endButtons.LockedButton.transform);
		Fill(endButtons);
		endButtons.LockedButton.SetActive(false);
		Filled<Timer>("Timer", ui.transform);
		var stars = Add<StarsLevel>("StarsLevel", ui.transform);
		stars.Star = new TweenAlpha[3];
		Fill(stars);
		var pers = Add<WinLoosePers>("WinLoosePers", ui.transform);
		// The arrays hold two portrait textures and four rank textures, images and labels each.
		pers.PersTexture = new UITexture[2]; pers.RankTexture = new UITexture[4]; pers.PersImage = new Texture[4];
		pers.RankText = new LocalizedUILabel[4]; pers.NextRank = new LocalizedUILabel[4];
		Fill(pers);
		pers.LvlUpWindow.AddComponent<TweenAlpha>().enabled = false;
		pers.LvlUpWindow.SetActive(false);
		// One panel is made per state, named like "PausePanel", with a one-slot objects array.
		// LevelEffects later finds these panels and titles them by showOnlyOn.
		foreach (NGameMenu.NGameMenuState state in new[] { NGameMenu.NGameMenuState.Pause, NGameMenu.NGameMenuState.Win, NGameMenu.NGameMenuState.Loss }) {
			var shower = Add<NGameMenuStateShower>(state + "Panel", ui.transform);
			shower.showOnlyOn = state;
			shower.objects = new GameObject[1];
			Fill(shower);
		}

		// The route: a line of points along +z to the terminal track, in two routes the train drives from one
		// onto the other; three stations on the right, the last one ending the run.
		var route = MakeRoute("Route", 0, 27);
		// Route holds points 0 to 27 at z 0 to 270. RouteNext holds points 28 to 55, starting at z
		// 280, and is the only entry in Route's routes list.
		route.routes.items = new[] { new Route.RoutesDefenition { route = MakeRoute("RouteNext", 28, 55) } };
		var passangers = new PassangerController[2];
		// Only two passenger prefabs exist, and every station and passenger spawner gets this same
		// array.
		for (int i = 0; i < passangers.Length; i++) passangers[i] = EngineHost.Prefab(MakePassanger(i));
		var stations = new List<Station>();
		// stations.Count is read before Add, so the indexes are 0, 1 and 2. Only the station at z
		// 470 gets last = true.
		foreach (float z in new[] { 120f, 300f, 470f }) stations.Add(MakeStation(stations.Count, z, z == 470f, passangers));
		Add<LevelProgress>("LevelProgress");

		var manager = Add<TrainSpawnManager>("TrainSpawnManager");
		manager.NumRouteLevel = map;
		// With firstPoint 4 the spawner stands at z 25 and starts the train toward point 4 at z
		// 40.
		var spawner = MakeSpawner("TrainSpawner", route, 4);
		// The same spawner is added four times, so the spawners, mainPrefab and vagonPrefab lists
		// line up by model index 0 to 3.
		for (int i = 0; i < 4; i++) {
			manager.spawners.Add(spawner);
			manager.mainPrefab.Add(EngineHost.Prefab(MakeTrain(i, true)));
			manager.vagonPrefab.Add(EngineHost.Prefab(MakeTrain(i, false)));
		}
		var skins = Add<SkinLoader>("SkinLoader");
		// ConvertAll keeps list order, so entry i is the Renderer of head model i.
		skins.ChangeSkinTrain = manager.mainPrefab.ConvertAll(t => t.GetComponent<Renderer>()).ToArray();

		var cutScene = Add<StartCutScene>("StartCutScene");
		cutScene.MainCam = Add<Camera>("Level Camera", null, 0, 5, -10).gameObject;
		cutScene.CamsCut = new GameObject[2];
		// The two cut cameras sit at x 6 and x -6, 40 m ahead.
		for (int i = 0; i < 2; i++) cutScene.CamsCut[i] = Add<Camera>("CutCam" + i, null, 6 - 12 * i, 4, 40).gameObject;
		Fill(cutScene);
		// The cut cameras are switched off only after Fill(cutScene) has taken them.
		foreach (GameObject c in cutScene.CamsCut) c.SetActive(false);
		if (tutorial) {
			Filled<Tutorial>("Tutorial", ui.transform);
			Add<UIWidget>("UITutorialDepoButton", ui.transform).gameObject.AddComponent<UITutorialDepoButton>();
		}
		// RouteParts gets the lap-one spawner. LevelSounds and LevelEffects both get the one
		// UICoinCounter on the Results widget.
		RouteParts(route, stations, spawner);
		LevelSounds(ui.transform, results.GetComponent<UICoinCounter>());
		LevelEffects(ui.transform, results.GetComponent<UICoinCounter>(), endButtons);
		Services("game", ui.transform);
	}

	static Route MakeRoute(string name, int firstPoint, int lastPoint) {
		// The route object sits at z 10*firstPoint and point i sits 10*(i-firstPoint) ahead of it.
		// Point i therefore ends up at world z 10*i, for example point 28 at z 280. GetPoints is
		// called only after all point children exist.
		var route = Add<Route>(name, null, 0, 0, 10 * firstPoint);
		for (int i = firstPoint; i <= lastPoint; i++) Obj("Point" + i, route.transform, 0, 0, 10 * (i - firstPoint));
		route.GetPoints();
		return route;
	}

	/// Station0 spawns half its passengers itself and half through a spawner beside it, Station1 all through one.
	static Station MakeStation(int index, float z, bool last, PassangerController[] passangers) {
		// The station sits 4 m to the right of the track at x 0. Its 6x3x40 trigger box spans z-20
		// to z+20, for example 100 to 140 for Station0.
		var station = Add<Station>("Station" + index, null, 4, 0, z);
		Box(station.gameObject, new Vector3(6, 3, 40), true);
		station.rightDoors = true;
		station.stopForward = last;
		station.colliderSize = new Vector3(4, 1, 30);
		// Both stop positions sit at local x -4, which puts them on the track line.
		station.stopPositionForward = Obj("StopForward", station.transform, -4, 0, 0).transform;
		station.stopPositionBackward = Obj("StopBackward", station.transform, -4, 0, 0).transform;
		station.stationCamera = Add<Camera>("StationCamera", station.transform, 3, 3, 0);
		station.stationCamera.gameObject.AddComponent<LookAtEr>().target = station.stopPositionForward;
		station.stationCamera.gameObject.SetActive(false);
		station.spawnPoints = new Transform[3];
		// The three spawn points sit at local z -10, 0 and 10, 1 m further from the track.
		for (int i = 0; i < 3; i++) station.spawnPoints[i] = Obj("SpawnPoint" + i, station.transform, 1, 0, -10 + 10 * i).transform;
		station.passangerPrefabs = passangers;
		// Station0 and Station1 get a spawner at local (1.5, 0, 10), and Station2 gets none.
		// spawnSelf is true only for index 0.
		if (index < 2) {
			var spawner = Add<PassangerSpawner>("PassangerSpawner", station.transform, 1.5f, 0, 10);
			spawner.col = Box(spawner.gameObject, new Vector3(2, 2, 8), true);
			spawner.passangerPrefabs = passangers;
			station.spawner = new[] { spawner };
			station.spawnSelf = index == 0;
		}
		Fill(station);
		// The ambience source is configured after Fill(station), which leaves station.ambience
		// set.
		station.ambience.playOnAwake = true;
		station.ambience.loop = true;
		foreach (bool enter in new[] { true, false }) {
			// Enter sits 40 m before the station and Exit 40 m after it, on the track. For
			// Station0 that is z 80 and z 160.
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
		// A passenger has a kinematic body with a solid 0.5x1.8x0.5 box, and RandomMaterialChooser
		// picks from the three clothes materials.
		Box(go, new Vector3(0.5f, 1.8f, 0.5f), false);
		go.AddComponent<AICharacterControl>();
		go.AddComponent<Renderer>();
		go.AddComponent<RandomMaterialChooser>().mats = clothes;
		return go.AddComponent<PassangerController>();
	}

	/// A train car: the head (player) carries the controls and cameras; a wagon follows it.
	static Train MakeTrain(int model, bool head, bool boarding = true) {
		// Cars are built at y -100, below everything else. model picks the name suffix and indexes
		// trainMaterials.
		var train = Add<Train>((head ? "Train" : "Vagon") + model, null, 0, -100, 0);
		var go = train.gameObject;
		train.isPlayer = head;
		train.vagonCapacity = 20;
		// The wagon link point is 21 m behind the car's centre.
		train.vagonLink = Obj("VagonLink", go.transform, 0, 0, -21).transform;
		go.AddComponent<Renderer>().sharedMaterial = trainMaterials[model];
		go.AddComponent<Rigidbody>().isKinematic = true;
		Box(go, new Vector3(3, 3, 20), false);

		var follower = go.AddComponent<RouteFollower>();
		follower.target = Obj("Target", go.transform, 0, 0, 10).transform;
		var controller = go.AddComponent<TrainController>();
		controller.follower = follower;
		// maxSpeed is 20 for model 0, then 25, 30 and 35 for model 3.
		controller.maxSpeed = 20f + 5f * model;
		controller.acceleration = 0.5f;
		controller.fixY = true;

		// The seats along the middle; a passenger heads for the door (the holder's target), turns to the
		// nearer aisle end on either side of it and from there to its seat. The depot's trains have no such path.
		var holder = Add<TrainPassangersHolder>("Holder", go.transform);
		holder.capacity = train.vagonCapacity;
		Box(holder.gameObject, new Vector3(1f, 3, 18), true);
		// The loop condition tests boarding, so with boarding false no door targets are made.
		// Otherwise there are two rows, at z -5 and 5, times two sides, giving four door targets.
		for (int i = 0; boarding && i < 2; i++)
			foreach (float x in new[] { -1.5f, 1.5f }) {
				var door = Add<TargetChangerMain>("DoorTarget", holder.transform, x, 0, -5 + 10 * i);
				holder.targets.Add(door.transform);
				var aisle = new Transform[2];
				for (int k = 0; k < 2; k++) {
					// For the door at z -5 the aisle ends are at z -7 and -3, and for the door at
					// z 5 they are at z 3 and 7. Each end sits at x ±0.9, and its seat is offset
					// by -x*0.6 back to the car's centre line.
					var changer = Add<TargetChanger>("Aisle" + k, holder.transform, x * 0.6f, 0, -7 + 10 * i + 4 * k);
					changer.isChild = true;
					Obj("Seat", changer.transform, -x * 0.6f, 0, 0);
					aisle[k] = changer.transform;
				}
				// Left leads to the aisle end behind the door (lower z) and right to the one
				// ahead.
				door.nextTargetLeft = aisle[0];
				door.nextTargetRight = aisle[1];
			}
		train.leftDoors = new Doors[2];
		train.rightDoors = new Doors[2];
		for (int i = 0; i < 2; i++) {
			// Each side gets two doors at z -5 and 5, matching the door targets, and each door
			// opens 1 m along +z.
			train.leftDoors[i] = Add<Doors>("LeftDoor" + i, go.transform, -1.5f, 0, -5 + 10 * i);
			train.leftDoors[i].openOffset = new Vector3(0, 0, 1);
			train.rightDoors[i] = Add<Doors>("RightDoor" + i, go.transform, 1.5f, 0, -5 + 10 * i);
			train.rightDoors[i].openOffset = new Vector3(0, 0, 1);
			// Exit nodes sit 3 m out on either side. Only the left ones set left = true.
			Add<ExitNode>("ExitLeft" + i, go.transform, -3, 0, -5 + 10 * i).left = true;
			Add<ExitNode>("ExitRight" + i, go.transform, 3, 0, -5 + 10 * i);
		}
		// Wagons stop here, with no lights, cabin, cameras or controls.
		if (!head) return train;

		go.AddComponent<TrainPassangerMood>();
		var lights = go.AddComponent<TrainLights>();
		lights.lights.Add(Add<Light>("Headlight", go.transform, 0, 1, 10));
		lights.stationIntensity = 3f;
		var cabinButton = Add<Renderer>("CabinButton", go.transform, 0.5f, 1.5f, 9);
		// Each head car gets its own new Rim material.
		cabinButton.sharedMaterial = new Material(Shader.Find("Rim")) { name = "CabinButton" };
		cabinButton.gameObject.AddComponent<RimPingPong>().rend = cabinButton;
		// Projectors and Lights both hold only the single headlight.
		lights.Projectors = new GameObject[] { lights.lights[0].gameObject };
		var people = go.AddComponent<PeopleInTrain>();
		people.holderController = holder;
		Fill(people);
		var controls = go.AddComponent<TrainUserControls>();
		controls.pt = people;
		controls.tc = controller;
		controls.camInside = Add<Camera>("CamInside", go.transform, 0, 2, 9);
		// The inside camera is tagged MainCamera and also becomes controls.MainCam.
		controls.camInside.tag = "MainCamera";
		controls.MainCam = controls.camInside.gameObject;
		Add<TextMesh>("Speedometer", go.transform, -0.3f, 1.8f, 9.4f).gameObject.AddComponent<Speedometer>();
		// In the cabin, inside the car's box: the doors button straight ahead of the driver's view (a tap at the
		// screen's centre), the speed lever to its right (a drag at 1108, 360).
		var doorsButton = Add<CameraButton>("CabinDoorsButton", go.transform, 0, 2, 9.4f);
		doorsButton.controls = controls;
		Box(doorsButton.gameObject, Vector3.one * 0.2f, false);
		var lever = Add<SpeedLeveler>("CabinSpeedLever", go.transform, 0.3f, 2, 9.4f);
		lever.controls = controls;
		Box(lever.gameObject, Vector3.one * 0.15f, false);
		controls.CamObjects = new GameObject[7];
		// The seven outside cameras alternate between x -4 and x 4, at z 15, 9, 3, -3, -9, -15 and
		// -21.
		for (int i = 0; i < 7; i++) controls.CamObjects[i] = Add<Camera>("Cam" + i, go.transform, i % 2 == 0 ? -4 : 4, 3, 15 - 6 * i).gameObject;
		controls.Lights = new GameObject[] { lights.lights[0].gameObject };
		Fill(controls);
		// All seven cameras and guiCam are turned off after Fill(controls).
		foreach (GameObject c in controls.CamObjects) c.SetActive(false);
		controls.guiCam.SetActive(false);
		return train;
	}

	// ---------- the route's zones and scripted events, the level's sounds and UI effects ----------

	static readonly Material[] clothes = { new Material(Shader.Find("Standard")) { name = "ClothesRed" },
		new Material(Shader.Find("Standard")) { name = "ClothesBlue" }, new Material(Shader.Find("Standard")) { name = "ClothesGrey" } };

	/// A trigger box across the track at z.
	static T RouteGate<T>(string name, float z, float length = 1f) where T : Component {
		// A gate always sits on the track at x 0. An existing BoxCollider on the object is reused,
		// otherwise one is added. Either way it becomes an 8x5 trigger, length m deep (1 m by
		// default).
		var c = Add<T>(name, null, 0, 0, z);
		BoxCollider box = c.GetComponent<BoxCollider>();
		if (!box) box = c.gameObject.AddComponent<BoxCollider>();
		box.size = new Vector3(8, 5, length);
		box.isTrigger = true;
		return c;
	}

	static void RouteSpeedArea(string name, float z, TrainSpeedControlManager.SpeedLimit forward, TrainSpeedControlManager.SpeedLimit backward) {
		// An area carries two settings, one for travel forward and one for travel backward.
		RouteGate<TrainSpeedArea>(name, z).settings = new[] {
			new TrainSpeedArea.Settings { forward = true, speedLimit = forward },
			new TrainSpeedArea.Settings { forward = false, speedLimit = backward } };
	}

	static T RouteTrigger<T>(string name, float z, MonoBehaviour target, string method) where T : TTrigger {
		var trigger = RouteGate<T>(name, z);
		// Only the player's train counts. Entering the gate calls method by name on target.
		trigger.isCriteriaPlayer = true;
		trigger.onTriggerEnter.Add(new EventDelegate(target, method));
		return trigger;
	}

	/// Slow from past Station0 to past Station1; above ground between z 200 and 250 (day sky, rain, free
	/// cameras, lights off); a turn the passengers feel between z 385 and 415; a train standing on the
	/// terminal track past Station2; the second lap starts at Station0 with the buffer stop at the route's
	/// end and the terminal track clear.
	static void RouteParts(Route route, List<Station> stations, TrainSpawner first) {
		// Forward travel turns slow at z 170 and fast again at 350, and backward travel does the
		// reverse. Station0's box ends at z 140 and Station1's starts at 280.
		RouteSpeedArea("SlowZone", 170, TrainSpeedControlManager.SpeedLimit.slow, TrainSpeedControlManager.SpeedLimit.fast);
		RouteSpeedArea("FastZone", 350, TrainSpeedControlManager.SpeedLimit.fast, TrainSpeedControlManager.SpeedLimit.slow);

		var sky = Add<SkyBoxSetter>("SkyBoxSetter");
		sky.night = new Material(Shader.Find("Skybox/Procedural")) { name = "Night" };
		sky.day = new Material(Shader.Find("Skybox/Procedural")) { name = "Day" };
		// The scene starts on the night sky. The Daylight trigger switches to day and the Tunnel
		// trigger back to night.
		RenderSettings.skybox = sky.night;
		RenderSettings.ambientIntensity = 0.35f;
		RenderSettings.fogDensity = 0.035f;
		var rain = Obj("Rain");
		rain.SetActive(false);
		foreach (bool surface in new[] { true, false }) {
			// The surface gate is at z 200 and the tunnel gate at 250. The lights gates follow 2 m
			// later, at 202 and 252. Both camera switchers share the one inactive Rain object.
			float z = surface ? 200 : 250;
			var cameras = RouteGate<CameraSwitcher>(surface ? "SurfaceCameras" : "TunnelCameras", z);
			cameras.setState = surface;
			cameras.rain = rain;
			RouteGate<LightsTrain>(surface ? "LightsOff" : "LightsOn", z + 2);
			first.triggers.Add(RouteTrigger<TTrigger>(surface ? "Daylight" : "Tunnel", z, sky, surface ? "BeginDay" : "BeginNight"));
		}
		// The light zone spans z 270 to 330 and the mood zone z 385 to 415, with a speedLimit of
		// 60.
		RouteGate<LightZone>("LightZone", 300, 60);
		RouteGate<TrainPassangerMoodSpeedLimiter>("MoodZone", 400, 30).speedLimit = 60;

		var announcement = Add<CustomAudioSource>("TerminalAnnouncement");
		// The announcement does not play by itself. The terminal trigger at z 420 calls its Play.
		announcement.AutoPlay = false;
		var voice = announcement.GetComponent<AudioSource>();
		voice.playOnAwake = false;
		voice.clip = Clip("terminal", 2f);
		var terminal = RouteTrigger<TTrigger3st>("TerminalTrigger", 420, announcement, "Play");
		// The terminal trigger's criteria is the lap-one spawner, and that spawner starts active.
		terminal.criteria = first;
		first.active = true;

		// With firstPoint 13 the lap-two spawner stands at z 115 and heads for point 13 at z 130,
		// inside Station0's box, which spans 100 to 140.
		var again = MakeSpawner("TrainSpawnerLap2", route, 13);
		again.initOnStation = stations[0];
		// The copy is made before the terminal trigger is added, so lap two gets only the Daylight
		// and Tunnel triggers.
		again.triggers.AddRange(first.triggers);
		first.triggers.Add(terminal);
		first.nextSpawner = again;
		// The end gate at z 500 starts inactive and is turned on by lap two. Lap two also turns
		// off the event train standing on RouteNext.
		var end = RouteGate<EndLevelTrain>("EndLevelTrain", 500);
		end.gameObject.SetActive(false);
		again.gObjectsToActivate.Add(end.gameObject);
		again.gObjectsToDeactivate.Add(RouteEventTrain(route.routes.items[0].route).gameObject);
	}

	/// A spawner forward along the route, standing 15 m behind the point it starts the train toward.
	static TrainSpawner MakeSpawner(string name, Route route, int firstPoint) {
		// The spawner stands 15 m behind point firstPoint, at z 10*firstPoint-15, and spawns at
		// its own transform.
		var spawner = Add<TrainSpawner>(name, null, 0, 0, 10 * firstPoint - 15);
		spawner.spawnPoint = spawner.transform;
		spawner.firstRoute = route;
		spawner.firstPoint = route.points[firstPoint];
		spawner.forward = true;
		return spawner;
	}

	static Train RouteEventTrain(Route route) {
		// The event train stands at z 525 on the route it is given. Unlike MakeTrain, it has no
		// Train settings, renderer or doors.
		var train = Add<Train>("EventTrain", null, 0, 0, 525);
		train.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		Box(train.gameObject, new Vector3(3, 3, 20), false);
		var follower = train.gameObject.AddComponent<RouteFollower>();
		follower.target = Obj("Target", train.transform, 0, 0, 10).transform;
		follower.currentRoute = route;
		var controller = train.gameObject.AddComponent<TrainController>();
		controller.follower = follower;
		controller.isEventTrain = true;
		controller.fixY = true;
		return train;
	}

	static void LevelSounds(Transform ui, UICoinCounter counter) {
		var horn = Add<Horn>("Horn", ui);
		horn.hornSource = Add<AudioSource>("HornSource", horn.transform);
		horn.hornSource.playOnAwake = false;
		horn.hornSource.clip = Clip("horn_loop", 5f);
		Fill(horn);
		var hints = Add<SoundManager>("SoundManager");
		hints.gameObject.AddComponent<AudioSource>().playOnAwake = false;
		Fill(hints);
		Fill(Add<NotificationController>("NotificationController")).counter = counter;
		var endSounds = Filled<WinLooseSounds>("WinLooseSounds", ui);
		// The win and loss sources play on awake but start inactive, so each plays when it is
		// switched on, fading to volume 1.
		foreach (AudioSource end in new[] { endSounds.win, endSounds.loose }) {
			end.playOnAwake = true;
			end.gameObject.AddComponent<AudioFader>().To = 1f;
			end.gameObject.SetActive(false);
		}
		Filled<TrainSound>("TrainSound");
		Add<MusicPlayerFix>("MusicPlayerFix").vol = 0.5f;
		var ambience = Add<CustomAudioSource>("TunnelAmbience");
		ambience.GetComponent<AudioSource>().playOnAwake = false;
		ambience.GetComponent<AudioSource>().volume = 0.5f;
		// The tunnel ambience starts after a delay of 1 and then loops every 4 through three
		// clips.
		ambience.DelayedStart = 1f;
		ambience.CustomLoop = true;
		ambience.LoopInterval = 4f;
		ambience.LoopSounds = new[] { Clip("drip", 0.5f), Clip("wind", 2f), Clip("rumble", 3f) };
	}

	static void LevelEffects(Transform ui, UICoinCounter counter, EndGameNextButton endButtons) {
		var camSwitch = Add<UIButton>("CameraSwitchButton", ui);
		camSwitch.gameObject.AddComponent<CameraSwitch>();
		var camButton = Add<UIWidget>("CameraButton", ui);
		camButton.gameObject.AddComponent<UIButton>();
		// The auto-assigner is given the method name CamButtonClick.
		camButton.gameObject.AddComponent<CameraButtonGUIButtonAutoAssigner>().methodName = "CamButtonClick";
		camButton.gameObject.AddComponent<UICameraButton>();

		// This lookup finds the HelpSpeedUI that Level added under the UI root, so LevelEffects
		// must run after Level's UI setup.
		var arrow = ui.GetComponentInChildren<HelpSpeedUI>().Up.gameObject.AddComponent<UITextureAnimator>();
		arrow.textures = new Texture2D[4];
		// The arrow animation cycles through four 4x4 textures named Arrow0 to Arrow3.
		for (int i = 0; i < 4; i++) arrow.textures[i] = new Texture2D(4, 4) { name = "Arrow" + i };
		arrow.delay = 1f;
		arrow.speed = 8f;
		ui.GetComponentInChildren<SignsVizualizer>().label.gameObject.AddComponent<UIFade>();
		counter.goldCount.gameObject.AddComponent<UICoinsLabelColorer>().animStats = true;
		counter.winLabel.text = "Results";
		counter.gameOver.text = "Game over: too many fines";
		// Both result texts are set first and then hidden together through a chained assignment.
		counter.winLabel.enabled = counter.gameOver.enabled = false;
		// CanvasCustom is taken from endButtons, which Level has already filled.
		var coins = Add<Text>("Coins", endButtons.CanvasCustom.transform);
		coins.gameObject.AddComponent<NewUICoins>();
		coins.gameObject.AddComponent<UICanvasColorer>();
		// The dictionary has exactly the three states Level creates panels for. Any other
		// showOnlyOn value would throw here.
		var titles = new Dictionary<NGameMenu.NGameMenuState, string> { { NGameMenu.NGameMenuState.Pause, "Paused" },
			{ NGameMenu.NGameMenuState.Win, "Level complete" }, { NGameMenu.NGameMenuState.Loss, "Crash! Level lost" } };
		foreach (NGameMenuStateShower shower in ui.GetComponentsInChildren<NGameMenuStateShower>()) {
			Add<UILabel>(shower.showOnlyOn + "Title", shower.objects[0].transform).text = titles[shower.showOnlyOn];
			// Only the pause panel gets a coin label in addition to its title.
			if (shower.showOnlyOn == NGameMenu.NGameMenuState.Pause) Add<UILabel>("PauseCoins", shower.objects[0].transform).gameObject.AddComponent<UICoins>();
		}
		Add<SimpleFpsCounter>("SimpleFpsCounter");
	}

	static T LoadingElement<T>(string name, Transform parent) where T : Component {
		var go = new GameObject(name, typeof(RectTransform));
		// Passing false keeps the new RectTransform's local values instead of preserving its world
		// position.
		go.transform.SetParent(parent, false);
		return go.AddComponent<T>();
	}

	/// The loading screen's uGUI: background, map preview, fading panel with the dotted label, a spinner and a
	/// hint; and a ball to roll while the map loads.
	static void LoadingScreen() {
		var canvas = Obj("Canvas").transform;
		var background = LoadingElement<Image>("Background", canvas);
		// The background sprite covers the whole 1920x1080 texture, with its pivot at the centre.
		background.sprite = Sprite.Create(new Texture2D(1920, 1080), new Rect(0, 0, 1920, 1080), new Vector2(0.5f, 0.5f));
		background.gameObject.AddComponent<AspectRatioFitter>();
		background.gameObject.AddComponent<AspectRatioHelper>();
		LoadingElement<Image>("MapPreview", canvas).gameObject.AddComponent<MissingImageColor>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
		var panel = LoadingElement<CanvasGroup>("LoadingPanel", canvas);
		// The loading panel fades its alpha to 1 over 0.5.
		var fade = panel.gameObject.AddComponent<UTweenAlpha>();
		fade.To = 1f;
		fade.Duration = 0.5f;
		var label = LoadingElement<Text>("LoadingText", panel.transform);
		label.text = "Loading";
		label.gameObject.AddComponent<NULoadingLabel>();
		var spinner = LoadingElement<Image>("Spinner", panel.transform);
		// The spinner rotates about z, pulses its scale from 1 to 1.2 and back, and loops a colour
		// tween starting from white.
		spinner.gameObject.AddComponent<NURotator>().SpeedVector = new Vector3(0, 0, -180);
		var pulse = spinner.gameObject.AddComponent<UTweenScale>();
		pulse.From = new Vector2(1f, 1f);
		pulse.To = new Vector2(1.2f, 1.2f);
		pulse.PlayStyle = UTween.Style.PingPong;
		var blink = spinner.gameObject.AddComponent<UTweenColor>();
		blink.From = Color.white;
		blink.To = new Color(1f, 0.92f, 0.016f, 1f);
		blink.PlayStyle = UTween.Style.Loop;
		var hint = LoadingElement<Text>("Hint", panel.transform);
		hint.text = "menu_text_1";
		// The hint holds a localization key, which LocalizeUIText is given to work with.
		hint.gameObject.AddComponent<LocalizeUIText>();
		var slide = hint.gameObject.AddComponent<UTweenPosition>();
		// The hint slides in anchor space from y -400 to -300 over 0.5, on unscaled time.
		slide.RePosition = UTweenPosition.PositionStyle.anchor;
		slide.From = new Vector3(0, -400, 0);
		slide.To = new Vector3(0, -300, 0);
		slide.Duration = 0.5f;
		slide.unscaledTime = true;
		Add<OSXHandler>("OSXHandler");

		var cam = Add<Camera>("Main Camera", null, 0, 3, 0);
		cam.tag = "MainCamera";
		// A yaw of 90 turns the camera to look along +x, toward the ball at x 4, while the pitch
		// of 20 tilts it down.
		cam.transform.rotation = Quaternion.Euler(20, 90, 0);
		Add<BallUserControl>("Ball", null, 4, 0.5f, 0);
	}
}

using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// The loading scene (2) and the levels (1, 3-6).
public static partial class Scenes {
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

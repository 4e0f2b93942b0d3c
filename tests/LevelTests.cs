/*
 * Each level test drives the built game through Program.Run text commands (handlers, "set" on
 * fields, "wait" seconds) and then checks the singletons, components found by name and the text
 * that Program.Show reports. StartLevel from the base class first puts map 0 on screen. RunUntil
 * polls a condition between short waits, so tests follow events rather than fixed times. The rule
 * tests at the end skip the scenes: they build bare GameObjects, disable the components whose own
 * updates would interfere, and advance time with EngineHost.Run or Step directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// What a level does beyond the main path: fines, loss, pause, cameras, sounds and lights, route events, the
/// loading screen's effects, the ball and the level tools; then the rules they rest on.
public class LevelTests : GameTest {
	/// <summary>
	/// Both shortcuts read the static Instance on every access instead of caching it, so a test
	/// that loads another level gets whichever instance is current.
	/// </summary>
	static TrainSpeedControlManager Speed { get { return TrainSpeedControlManager.Instance; } }
	static GameController Game { get { return GameController.Instance; } }
	/// <summary>
	/// Matches by object name among all live components of the type; First throws when no component
	/// has the name, which fails the test at once.
	/// </summary>
	static T Find<T>(string name) where T : Component { return UnityEngine.Object.FindObjectsOfType<T>().First(c => c.name == name); }

	/// Runs frames until done, failing after the given seconds.
	static void RunUntil(Func<bool> done, float seconds = 60f) {
		// The timeout is counted by adding Program.FrameTime per round, not the waited 0.02. The
		// condition is checked before each wait, so a condition that is already true costs no
		// frame.
		for (float t = 0; !done(); t += Program.FrameTime) {
			Assert.True(t < seconds, "timed out");
			Run("wait 0.02");
		}
	}

	/// <summary>
	/// With a maximum of 2 tickets, two fines end the game. The first fine comes about 3 seconds
	/// into overspeeding: still 0 after 2.9 s, and 1 after another 0.2 s.
	/// </summary>
	[Fact]
	public void SpeedZonesFinesAndTooManyFinesEndTheGame() {
		StartLevel();
		Run("set GameController.maxTickets 2");
		Game.passangersTransferedToWin[0] = 100; // a second batch of passengers at Station0 could win first
		DriveToNextStation(9);
		Assert.InRange(Speed.speedRecomendation, 0f, 2f);
		Run("TrainUserControls.SwitchDoors", "wait 3", "TrainUserControls.SwitchDoors", "wait 2");
		Lever(1f);
		RunUntil(() => Speed.isOverSpeeding);
		// The speed sign label reads 50 while the train is over the zone's limit.
		Assert.Contains("SignsVizualizer.label: 50", Program.Show());
		Run("wait 2.9");
		Assert.Equal(0, Game.tickets);
		Run("wait 0.2");
		Assert.Equal(1, Game.tickets);

		// Through Station1 without opening the doors: the second fine reaches the maximum.
		Lever(0.6f);
		// Lambdas that return a component rely on the engine Object's conversion to bool, which is
		// true while the reference is set.
		RunUntil(() => Train.player.currentStation);
		Assert.Equal(1, Game.tickets);
		// Arriving at Station1 adds no fine. The second fine is there by the time the menu leaves
		// Normal. The state then reads Win, yet the game-over text is shown and no win label is.
		RunUntil(() => NGameMenu.Instance.State != NGameMenu.NGameMenuState.Normal);
		Assert.Equal(2, Game.tickets);
		Assert.Equal(NGameMenu.NGameMenuState.Win, NGameMenu.Instance.State);
		Run("wait 1");
		string shown = Program.Show();
		Assert.Contains("UICoinCounter.gameOver: Game over: too many fines", shown);
		Assert.DoesNotContain("winLabel", shown);
	}

	/// <summary>
	/// Holding the lever at 0.6 without ever stopping runs past the last station. The test expects
	/// a loss with the train between z 490 and 515, the loss panel shown, the loss sound playing
	/// and the win source inactive.
	/// </summary>
	[Fact]
	public void OverrunningTheLastStationHitsTheEventTrainAndLoses() {
		StartLevel();
		Lever(0.6f);
		RunUntil(() => NGameMenu.Instance.State != NGameMenu.NGameMenuState.Normal);
		Assert.Equal(NGameMenu.NGameMenuState.Loss, NGameMenu.Instance.State);
		Assert.InRange(Train.player.transform.position.z, 490f, 515f);
		Run("wait 0.1");
		Assert.True(Find<Transform>("LossPanel").GetComponent<NGameMenuStateShower>().objects[0].activeSelf);
		var sounds = UnityEngine.Object.FindObjectOfType<WinLooseSounds>();
		Assert.True(sounds.loose.isPlaying);
		Assert.False(sounds.win.gameObject.activeSelf);
	}

	[Fact]
	public void PauseStopsTimeAndSoundsAndResumeGoesOn() {
		StartLevel();
		Lever(0.6f);
		var ambience = Find<AudioSource>("TunnelAmbience");
		RunUntil(() => ambience.isPlaying, 10f);
		Run("NGameMenu.OnPauseButton_Click");
		float z = Train.player.transform.position.z;
		Run("wait 2");
		// Exact equality: no frame may move the train while the game is paused.
		Assert.Equal(z, Train.player.transform.position.z);
		Assert.False(ambience.isPlaying);
		Assert.False(MusicPlayer.Instance.gameObject.activeSelf);
		Assert.Contains("PauseCoins: 0", Program.Show());

		Run("NGameMenu.OnResumeButton_Click");
		Assert.True(ambience.isPlaying);
		Run("wait 1");
		Assert.True(Train.player.transform.position.z > z + 1);
		Assert.True(MusicPlayer.Instance.gameObject.activeSelf);

		// After the resume, closing the manual banner sets the time scale to 0 and hides the
		// banner's first image.
		Run("BannerManual.OnCross");
		Assert.Equal(0f, Time.timeScale);
		Assert.False(UnityEngine.Object.FindObjectOfType<BannerManual>().img[0].enabled);
	}

	[Fact]
	public void CamerasCycleGoOutsideAndZonesLockTheViewWithRain() {
		StartLevel();
		TrainUserControls controls = Train.player.trainUserController;
		GameObject switchButton = controls.guiCam;
		Assert.NotNull(switchButton.GetComponent<CameraSwitch>());
		var camButton = UnityEngine.Object.FindObjectOfType<CameraButtonGUIButtonAutoAssigner>().GetComponent<UIButton>();
		Assert.Equal(camButton.gameObject, controls.cameraGUIButton);
		// Exactly one onClick entry means the auto-assigner linked the camera button once.
		Assert.Single(camButton.onClick);

		DriveToNextStation(9);
		// At a station the camera button toggles between the station camera and the inside camera.
		camButton.OnClick();
		Assert.True(Train.player.currentStation.stationCamera.gameObject.activeSelf);
		Assert.False(controls.camInside.gameObject.activeSelf);
		camButton.OnClick();
		Assert.True(controls.camInside.gameObject.activeSelf);

		Lever(0.6f);
		RunUntil(() => !Train.player.currentStation);
		Run("wait 0.1");
		// Once the train has left the station the switch object is visible again. Clicking it and
		// then calling ChangeCam steps through CamObjects 1 and 2, with only one active at a time.
		Assert.True(switchButton.activeSelf);
		switchButton.GetComponent<UIButton>().OnClick();
		Run("wait 0.1");
		Assert.True(controls.CamObjects[1].activeSelf);
		Run("TrainUserControls.ChangeCam");
		Assert.True(controls.CamObjects[2].activeSelf);
		Assert.False(controls.CamObjects[1].activeSelf);

		// Inside the rain zone camera switching is allowed. Leaving the zone forbids switching and
		// turns the inside camera back on, even though the test hid it.
		GameObject rain = Find<CameraSwitcher>("SurfaceCameras").rain;
		RunUntil(() => rain.activeSelf);
		Assert.True(controls.canSwitchCamera);
		controls.camInside.gameObject.SetActive(false);
		RunUntil(() => !rain.activeSelf);
		Assert.False(controls.canSwitchCamera);
		Assert.True(controls.camInside.gameObject.activeSelf);
	}

	[Fact]
	public void HornLightsAndSkyChangeAlongTheRoute() {
		StartLevel();
		var horn = UnityEngine.Object.FindObjectOfType<Horn>();
		Run("Horn.PlayClip", "wait 1");
		Assert.True(horn.hornSource.isPlaying && horn.hornSource.loop);
		// After Release the horn fades: volume is between 0.3 and 0.7 at 0.25 s and near 0 at 0.55
		// s. The source still plays at 1.85 s and has stopped by 2.05 s.
		Run("Horn.Release", "wait 0.25");
		Assert.InRange(horn.hornSource.volume, 0.3f, 0.7f);
		Run("wait 0.3");
		Assert.InRange(horn.hornSource.volume, 0f, 0.05f);
		Run("wait 1.3");
		Assert.True(horn.hornSource.isPlaying);
		Run("wait 0.2");
		Assert.False(horn.hornSource.isPlaying);

		GameObject headlight = Train.player.GetComponent<TrainLights>().Projectors[0];
		Assert.Equal("Night", RenderSettings.skybox.name);
		// At the station the headlight is off and ambient and fog are near zero. About a second
		// after leaving, the headlight is on with ambient near 0.34 and fog near 0.034. Between z
		// 215 and 243 the day sky shows with the headlight off.
		DriveToNextStation(9);
		Assert.False(headlight.activeSelf);
		Assert.InRange(RenderSettings.ambientIntensity, 0f, 0.01f);
		Assert.InRange(RenderSettings.fogDensity, 0f, 0.001f);
		Lever(0.6f);
		RunUntil(() => !Train.player.currentStation);
		Run("wait 1.1");
		Assert.True(headlight.activeSelf);
		Assert.InRange(RenderSettings.ambientIntensity, 0.33f, 0.35f);
		Assert.InRange(RenderSettings.fogDensity, 0.033f, 0.035f);
		RunUntil(() => Train.player.transform.position.z > 215);
		Assert.False(headlight.activeSelf);
		Assert.Equal("Day", RenderSettings.skybox.name);
		RunUntil(() => Train.player.transform.position.z > 243);
		Assert.True(headlight.activeSelf);
		Assert.Equal("Night", RenderSettings.skybox.name);
		var lights = Train.player.GetComponent<TrainLights>();
		// The tunnel intensity converges on the station intensity; after that every LightZone is
		// gone and the tunnel intensity reads 6.4.
		RunUntil(() => lights.tunnelIntensity == lights.stationIntensity);
		RunUntil(() => !UnityEngine.Object.FindObjectOfType<LightZone>());
		Assert.Equal(6.4f, lights.tunnelIntensity);
	}

	[Fact]
	public void SoundsFollowTheGame() {
		StartLevel();
		var ambience = UnityEngine.Object.FindObjectsOfType<CustomAudioSource>().First(c => c.name == "TunnelAmbience");
		AudioSource tunnel = ambience.GetComponent<AudioSource>();
		// The ambience is fully 3D (spatialBlend 1), plays at half volume and uses one of its own
		// loop clips.
		Assert.Equal(1f, tunnel.spatialBlend);
		Assert.Contains(tunnel.clip, ambience.LoopSounds);
		Assert.Equal(0.5f, tunnel.volume);
		// Paused between two of its clips, the loop goes on after the resume.
		RunUntil(() => !tunnel.isPlaying);
		Run("NGameMenu.OnPauseButton_Click", "wait 1", "NGameMenu.OnResumeButton_Click", "wait 0.1");
		Assert.True(tunnel.isPlaying);
		// In the level the menu music is nearly silent, the player music stays at 0.5 and the hint
		// source starts on its idle clip.
		Assert.True(UnityEngine.Object.FindObjectOfType<MenuMusic>().GetComponentInChildren<AudioSource>().volume < 0.1f);
		Assert.Equal(0.5f, MusicPlayer.Instance.GetComponent<AudioSource>().volume);
		var hints = UnityEngine.Object.FindObjectOfType<SoundManager>();
		Assert.Equal(hints.startIdle, hints.GetComponent<AudioSource>().clip);

		AudioSource train = UnityEngine.Object.FindObjectOfType<TrainSound>().GetComponent<AudioSource>();
		Assert.Equal(0f, train.volume);
		Lever(0.6f);
		Run("wait 8");
		// Volume tracks the speed share and pitch rises by a third of it. For example, a share of
		// 0.55 gives volume 0.55 and pitch 1 + 0.55 × 0.33 ≈ 1.18.
		float share = Train.player.trainController.speed / Train.player.trainController.maxSpeed;
		Assert.InRange(share, 0.5f, 0.6f);
		Assert.Equal(share, train.volume, 2);
		Assert.Equal(1f + share * 0.33f, train.pitch, 2);
		Run("wait 1");
		Lever(0f);
		Run("wait 10");
		// Once stopped at the station, the hint source switches to the open-doors clip.
		Assert.Equal(hints.openDoors, hints.GetComponent<AudioSource>().clip);
		Run("TrainUserControls.SwitchDoors");
		Assert.True(DoorsSound.Instance.open.isPlaying);

		var notes = NotificationController.Instance;
		// Raising tickets plays only the ticket notification, checked one short wait later.
		Run("set GameController.tickets 1", "wait 0.02");
		Assert.True(notes.tickets.isPlaying);
		Assert.False(notes.passangers.isPlaying);

		var end = UnityEngine.Object.FindObjectOfType<WinLooseSounds>();
		// Winning with money plays the money notification. The win sound starts faded (0.1 to 0.5
		// at 0.5 s), reaches full volume by 1.7 s, and its AudioFader component is gone by then.
		Stats.Money = 10;
		Run("NGameMenu.OnWon");
		Assert.True(notes.money.isPlaying);
		Run("wait 0.5");
		Assert.True(end.win.isPlaying);
		Assert.InRange(end.win.volume, 0.1f, 0.5f);
		Run("wait 1.2");
		Assert.Equal(1f, end.win.volume);
		Assert.Null(end.win.GetComponent<AudioFader>());
	}

	[Fact]
	public void RouteTriggersRespawnOnTheSecondLapAndTheBufferStopEndsIt() {
		StartLevel();
		// A maximum of 20 tickets keeps fines from ending this long run.
		Run("set GameController.maxTickets 20");
		Game.passangersTransferedToWin[0] = 100; // the last station's passengers walk after the respawned train
		var announcement = Find<AudioSource>("TerminalAnnouncement");
		DriveToNextStation(9);
		DriveToNextStation(14);
		Lever(0.6f);
		// The test waits for the terminal announcement; past z 440 the follower must be on
		// RouteNext.
		RunUntil(() => announcement.isPlaying);
		RunUntil(() => Train.player.transform.position.z > 440);
		Assert.Equal("RouteNext", Train.player.trainController.follower.currentRoute.name);
		Lever(0f);
		Run("wait 10");
		Assert.Equal("Station2", Train.player.currentStation.name);
		Assert.False(Find<TTrigger>("Daylight").activated);

		// Closing the doors at Station2 respawns the train at Station0 (z 115). Daylight is
		// activated, TerminalTrigger is not, and no event train remains.
		Run("TrainUserControls.SwitchDoors", "wait 2", "TrainUserControls.SwitchDoors", "wait 1");
		Assert.Equal(115f, Train.player.transform.position.z, 0);
		Assert.Equal("Station0", Train.player.currentStation.name);
		Assert.True(Find<TTrigger>("Daylight").activated);
		Assert.False(Find<TTrigger>("TerminalTrigger").activated);
		Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<TrainController>(), c => c.isEventTrain);

		Lever(0.6f);
		bool announced = false;
		// The |= keeps the announcement flag set, so even a single frame of announcement fails the
		// test. The loop ends at endLevel: the buffer stop holds the train at Station2 with the
		// menu still Normal until the doors open.
		RunUntil(() => (announced |= announcement.isPlaying) || GameController.Instance.endLevel);
		Assert.False(announced);
		Run("wait 1");
		Assert.Equal(0f, Train.player.trainController.speed);
		Assert.Equal("Station2", Train.player.currentStation.name);
		Assert.Equal(NGameMenu.NGameMenuState.Normal, NGameMenu.Instance.State);
		Run("TrainUserControls.SwitchDoors");
		Assert.Equal(NGameMenu.NGameMenuState.Win, NGameMenu.Instance.State);

		// A respawn couples every wagon behind the one before it.
		Train second = UnityEngine.Object.Instantiate(Game.trains[1], new Vector3(100, 0, 0), Quaternion.identity);
		// The extra wagon is appended so RespawnTrain includes it; it must end up at the previous
		// wagon's vagonLink.
		Game.trains = Game.trains.Append(second).ToArray();
		Find<TrainSpawner>("TrainSpawnerLap2").RespawnTrain();
		Assert.Equal(Game.trains[1].vagonLink.position, second.transform.position);
	}

	[Fact]
	public void NextMapDepotAndTutorialEndLoadTheirScenes() {
		// The base constructor already opened this file. The level is set and saved before
		// StartGame reads it, and 14 is the level that opens map 1 from map 0 in the last test.
		PlayerPrefs.Open(prefsFile);
		PlayerPrefs.SetInt("lvlP", 14);
		PlayerPrefs.Save();
		StartLevel();
		Run("NGameMenu.OnWon", "wait 3");
		Assert.True(UnityEngine.Object.FindObjectOfType<EndGameNextButton>().NextButton.activeSelf);
		Run("EndGameNextButton.NextLevel", "wait 12");
		Assert.Equal("game1", Application.loadedLevelName);
		// The next button loads game1 and saves map 1 as the player's map.
		Assert.Equal(1, PlayerPrefs.GetInt("playerMap"));

		StartGame();
		Run("MainMenu.PlayButton", "wait 12");
		Assert.Equal("game", Application.loadedLevelName);
		// Ending the tutorial reloads the depot's "game" scene from its start and clears
		// isFirstTime; GoToDepo then returns to the menu.
		Run("wait 3", "Tutorial.EndTutorial", "wait 1");
		Assert.Equal("game", Application.loadedLevelName);
		Assert.InRange(Time.timeSinceLevelLoad, 0f, 2f);
		Assert.False(Tutorial.isFirstTime);
		Run("GameController.GoToDepo", "wait 1");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingScreenEffectsRunWhileTheMapLoadsAndTheBallRolls() {
		StartGame();
		Run("MenuController.PlayBtn", "wait 3", "MenuController.GoToMapSelect", "MenuController.GoToLevel");
		Assert.Equal("loading", Application.loadedLevelName);
		// The fitter holds 16:9 to three decimals, and the map preview is tinted grey.
		Assert.Equal(16f / 9f, UnityEngine.Object.FindObjectOfType<AspectRatioFitter>().aspectRatio, 3);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), Find<Image>("MapPreview").color);

		// The loader takes ten frames whatever their length: frames of a slow device leave time to see the
		// effects, and to roll the ball away from the camera (W), then to its right (D).
		Transform ball = UnityEngine.Object.FindObjectOfType<BallUserControl>().transform;
		// W moves the ball along +x while z stays the same; D moves it along -z.
		Vector3 start = ball.position;
		Input.SetKey(KeyCode.W, true);
		for (int i = 0; i < 3; i++) EngineHost.Step(0.1f);
		Input.SetKey(KeyCode.W, false);
		Assert.True(ball.position.x > start.x + 0.1f);
		Assert.Equal(start.z, ball.position.z, 3);
		Input.SetKey(KeyCode.D, true);
		for (int i = 0; i < 4; i++) EngineHost.Step(0.1f);
		Input.SetKey(KeyCode.D, false);
		Assert.True(ball.position.z < start.z - 0.1f);

		Assert.Equal("loading", Application.loadedLevelName);
		Assert.Null(UnityEngine.Object.FindObjectOfType<OSXHandler>());
		string shown = Program.Show();
		Assert.Contains("LoadingText: Loading.", shown);
		Assert.Contains("Hint: Push the lever forward", shown);
		// Each check catches an effect mid-animation: the panel fade, the spinner's rotation
		// (strictly between 1 and 359 degrees, so it has turned), its pulse above scale 1, its
		// colour change, and the hint's slide.
		Assert.InRange(Find<CanvasGroup>("LoadingPanel").alpha, 0.5f, 1f);
		var spinner = Find<RectTransform>("Spinner");
		Assert.InRange(spinner.localEulerAngles.z, 1f, 359f);
		Assert.InRange(spinner.localScale.x, 1.01f, 1.2f);
		Assert.NotEqual(Color.white, spinner.GetComponent<Image>().color);
		Assert.InRange(Find<RectTransform>("Hint").anchoredPosition.y, -350f, -300f);
	}

	[Fact]
	public void LevelEffectsShowCoinsFadesAndAnimations() {
		StartLevel();
		// Setting money turns the coin text green within one frame.
		Stats.Money = 40;
		Run("wait 0.02");
		Assert.Equal(Color.green, Find<Text>("Coins").color);
		Assert.Contains("Coins: 40", Program.Show());
		var fps = UnityEngine.Object.FindObjectOfType<SimpleFpsCounter>();
		// The label field is private, so it is read through reflection; all three of its figures
		// must be 50.
		Assert.Equal("FPS: 50 (50-50)", typeof(SimpleFpsCounter).GetField("label", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(fps));
		Material rim = Train.player.transform.Find("CabinButton").GetComponent<Renderer>().sharedMaterial;
		// The cabin button's material is not named after the object, and its _RimValue follows
		// PingPong of the level time within 0.05.
		Assert.NotEqual("CabinButton", rim.name);
		Assert.Equal(Mathf.PingPong(Time.timeSinceLevelLoad, 1), rim.GetFloat("_RimValue"), 0.05f);
		var arrow = UnityEngine.Object.FindObjectOfType<HelpSpeedUI>().Up;
		Assert.StartsWith("Arrow", arrow.mainTexture.name);

		DriveToNextStation(9);
		Station station = Train.player.currentStation;
		Run("TrainUserControls.CamButtonClick");
		Assert.Equal(1f, UnityEngine.Object.FindObjectOfType<UICameraButton>().GetComponent<UIWidget>().alpha);
		Assert.True(UnityEngine.Object.FindObjectOfType<SignsVizualizer>().label.alpha < 0.9f);
		Transform cam = station.stationCamera.transform;
		// A dot product above 0.999 keeps the station camera aimed within about 2.6 degrees of the
		// stop position.
		Assert.True(Vector3.Dot(cam.forward, (station.stopPositionForward.position - cam.position).normalized) > 0.999f);
		// Every waiting passenger wears one of the three clothing materials.
		Assert.All(station.passangers, p => Assert.Contains(p.GetComponent<Renderer>().sharedMaterial.name, new[] { "ClothesRed", "ClothesBlue", "ClothesGrey" }));

		Run("NGameMenu.OnWon");
		// After the win the coin label is green and the coefficient shows +2.
		var gold = UnityEngine.Object.FindObjectOfType<UICoinsLabelColorer>().GetComponent<UILabel>();
		Assert.Equal(Color.green, gold.color);
		Assert.Contains("UICoinCounter.Koef: +2", Program.Show());
	}

	[Fact]
	public void LevelToolsOrderAndSmoothPointsFindPointsInsideAColliderAndGiveStars() {
		StartLevel();
		Route route = UnityEngine.Object.FindObjectOfType<Route>();
		Transform kink = route.points[25];
		kink.position += new Vector3(10, 0, 0);
		// Reverse(1, 27) scrambles every point except the first. SortPoints must restore z = 0,
		// 10, …, 270 and rename the points by index, so the moved point is named "25" again.
		route.points.Reverse(1, 27);
		route.SortPoints();
		Assert.Equal(Enumerable.Range(0, 28).Select(i => 10f * i), route.points.Select(p => p.position.z));
		Assert.Equal("25", kink.name);
		route.SmoothRoute();
		// Smoothing 28 points gives 55, one more for each of the 27 segments, and it flattens the
		// 10-unit kink to a peak x between 1 and 8.
		Assert.Equal(55, route.points.Count);
		Assert.InRange(route.points.Max(p => p.position.x), 1f, 8f);
		// One passenger with no bad points gives 3 stars, as Stars(1, 0) does in the rule test
		// below.
		Run("LevelProgress.AddPassanger");
		Assert.Equal("3", Program.Run("LevelProgress.CalculateStars"));

		BoxCollider box = UnityEngine.Object.FindObjectsOfType<Station>().First().GetComponent<BoxCollider>();
		// Twenty samples must all lie within the station box's bounds.
		for (int i = 0; i < 20; i++) Assert.True(box.bounds.Contains(Utils.GetRandomPositionInsideCollider(box)));

		// Backward, a follower reaches the route's first point before leaving it.
		var follower = new GameObject("Backward").AddComponent<RouteFollower>();
		follower.currentRoute = route;
		follower.currentPoint = route.points[1];
		follower.transform.position = route.points[1].position;
		Run("wait 0.1");
		Assert.Equal(route.points[0], follower.currentPoint);

		// The nearest route and station are found again in a new level.
		Assert.Equal(route, Route.GetNearestRoute(Vector3.zero));
		Assert.Equal("Station0", Station.FindNearestStation(Vector3.zero).name);
		StartLevel();
		// After StartLevel loads the level again, both lookups must find the new level's objects.
		Assert.True(Route.GetNearestRoute(Vector3.zero) && Station.FindNearestStation(Vector3.zero));
	}

	// ---------- the rules ----------

	[Fact]
	public void StarsGoByPassangerPointsAgainstBadPoints() {
		// Each call builds a fresh LevelProgress, so counts never carry over between cases.
		int Stars(int passangers, float badPoints) {
			var progress = new GameObject("LevelProgress").AddComponent<LevelProgress>();
			for (int i = 0; i < passangers; i++) progress.AddPassanger();
			progress.AddBadPoints(badPoints);
			return progress.CalculateStars();
		}
		// The cases pin the boundaries. Two passengers keep 3 stars at 20 bad points and drop to 2
		// at 20.5. One passenger drops to 2 at 20 and to 1 at 20.5. No passengers gives 1 star.
		Assert.Equal(new[] { 3, 3, 2, 2, 1, 1 }, new[] { Stars(1, 0f), Stars(2, 20f), Stars(2, 20.5f), Stars(1, 20f), Stars(1, 20.5f), Stars(0, 0f) });
	}

	[Fact]
	public void FinesComeAfterTheFirstDelayThenEachLaterDelayAndRestartAfterSlowingDown() {
		// The game, train and controller are disabled, so only the speed manager updates; it reads
		// the player train's speed and its fines show up in game.tickets.
		var game = new GameObject("GameController").AddComponent<GameController>();
		game.enabled = false;
		var train = new GameObject("Train").AddComponent<Train>();
		Train.player = train;
		train.enabled = false;
		train.trainController = train.gameObject.AddComponent<TrainController>();
		train.trainController.enabled = false;
		var speed = new GameObject("Speed").AddComponent<TrainSpeedControlManager>();
		speed.overSpeedFirstTimeDelay = 3f;
		speed.overSpeedDelay = 5f;
		speed.currentSpeedLimit = TrainSpeedControlManager.SpeedLimit.slow;

		// Trace with a first delay of 3 and a delay of 5: 1 over the limit gives no fine in 10 s,
		// while 1.1 over gives one after 3.1 s and the next 5 s later. One frame at 0 restarts the
		// first delay, and at the fast limit a speed of 30 gives no fine.
		train.trainController.speed = speed.speedLimit + 1f;
		EngineHost.Run(10f);
		Assert.Equal(0, game.tickets);
		train.trainController.speed = speed.speedLimit + 1.1f;
		EngineHost.Run(3.1f);
		Assert.Equal(1, game.tickets);
		EngineHost.Run(4.9f);
		Assert.Equal(1, game.tickets);
		EngineHost.Run(0.2f);
		Assert.Equal(2, game.tickets);
		train.trainController.speed = 0f;
		EngineHost.Run(0.1f);
		train.trainController.speed = 30f;
		EngineHost.Run(2.9f);
		Assert.Equal(2, game.tickets);
		EngineHost.Run(0.2f);
		Assert.Equal(3, game.tickets);
		speed.currentSpeedLimit = TrainSpeedControlManager.SpeedLimit.fast;
		EngineHost.Run(10f);
		Assert.Equal(3, game.tickets);
	}

	[Fact]
	public void TriggersFireOnlyWhenEnabledAndOnlyForTheirCriteria() {
		var player = new GameObject("Player").AddComponent<Train>();
		Train.player = player;
		var other = new GameObject("Other").AddComponent<Train>();
		player.enabled = other.enabled = false;
		var playerBox = player.gameObject.AddComponent<BoxCollider>();
		var otherBox = other.gameObject.AddComponent<BoxCollider>();
		var sky = new GameObject("Sky").AddComponent<SkyBoxSetter>();
		sky.day = new Material(Shader.Find("Sky")) { name = "Day" };
		var spawner = new GameObject("Spawner").AddComponent<TrainSpawner>();
		// Make adds a TTrigger3st for the name "3st" and a plain TTrigger otherwise; each one
		// calls BeginDay on entry.
		TTrigger Make(string name, bool autoDestroy) {
			var t = name == "3st" ? new GameObject(name).AddComponent<TTrigger3st>() : new GameObject(name).AddComponent<TTrigger>();
			t.autoDestroy = autoDestroy;
			t.onTriggerEnter.Add(new EventDelegate(sky, "BeginDay"));
			return t;
		}
		TTrigger byPlayer = Make("player", false), byTransform = Make("transform", true), anyone = Make("anyone", false), third = Make("3st", false);
		byPlayer.isCriteriaPlayer = true;
		byTransform.criteria = other.transform;
		((TTrigger3st)third).criteria = spawner;
		var manager = new GameObject("Manager").AddComponent<TTriggerManager>();
		// Fires clears the skybox, sends OnTriggerEnter and reports whether BeginDay set the day
		// material.
		bool Fires(TTrigger t, Collider col) {
			RenderSettings.skybox = null;
			t.SendMessage("OnTriggerEnter", col);
			return RenderSettings.skybox == sky.day;
		}

		Assert.False(Fires(anyone, playerBox));
		manager.EnableTriggersOnly(new List<TTrigger>());
		Assert.False(Fires(anyone, playerBox));
		manager.EnableTriggersOnly(new List<TTrigger> { byPlayer, byTransform, anyone, third });
		// Once enabled, byPlayer fires only for the player and only once. byTransform fires only
		// for its own transform and is destroyed a frame later. The 3st trigger waits for its
		// spawner's active flag.
		Assert.False(Fires(byPlayer, otherBox));
		Assert.True(Fires(byPlayer, playerBox));
		Assert.False(Fires(byPlayer, playerBox));
		Assert.False(Fires(byTransform, playerBox));
		Assert.True(Fires(byTransform, otherBox));
		EngineHost.Step(0.02f);
		// The == null comparison uses the engine's equality for destroyed objects.
		Assert.True(byTransform == null);
		Assert.True(Fires(anyone, otherBox));
		Assert.False(Fires(third, playerBox));
		spawner.active = true;
		Assert.True(Fires(third, playerBox));
		// Enabling only byPlayer clears anyone's activated flag and leaves byPlayer's set.
		manager.EnableTriggersOnly(new List<TTrigger> { byPlayer });
		Assert.False(anyone.activated);
		Assert.True(byPlayer.activated);
	}

	[Fact]
	public void NextMapButtonNeedsTheLevelForEachMap() {
		var next = new GameObject("Next").AddComponent<EndGameNextButton>();
		Scenes.Fill(next);
		// Each tuple gives the map, the saved lvlP and whether Next opens. Levels 14, 39 and 59
		// open maps 0, 1 and 2, one level less keeps them locked, and map 3 shows neither button.
		foreach (var (map, level, open) in new[] { (0, 13, false), (0, 14, true), (1, 38, false), (1, 39, true), (2, 58, false), (2, 59, true), (3, 60, false) }) {
			next.NextButton.SetActive(false);
			next.LockedButton.SetActive(false);
			PlayerPrefs.SetInt("lvlP", level);
			TrainSpawnManager.currentSpawner = map;
			next.UpdateInfo();
			Assert.Equal(open, next.NextButton.activeSelf);
			Assert.Equal(!open && map < 3, next.LockedButton.activeSelf);
		}
	}
}

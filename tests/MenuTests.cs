/*
 * Menu tests seed saved progress with Saved, start the menu scene through StartGame and press
 * handlers with Program.Run. They then read the prefs, the static Scenes assets and the text from
 * Program.Show. Several tests start the game twice or in a loop to check what a restart picks up
 * from the prefs file.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// The menu's and depot's handlers through the example's `menu` scene, then the rules they rest on.
public class MenuTests : GameTest {
	/// <summary>
	/// FindObjectOfType returns null when no such object exists, and some asserts depend on that.
	/// </summary>
	static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	/// Saved progress, as an earlier run of the game leaves it.
	static void Saved(string key, int value) {
		// Saving writes the file, so the next StartGame reads the value back.
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	[Fact]
	public void AnOpenTrainIsSavedAndShownAndALockedOneShowsTheLevelItNeeds() {
		Saved("lvlP", 14);
		StartGame();
		// With lvlP 14, choosing Train2 saves index 1, scrolls the list to 0.5 and puts skin 4 on
		// that train's material. Train3 stays locked, shows its level 40 and leaves the saved
		// choice at 1.
		Run("MenuController.PlayBtn", "wait 3", "MenuController.Train2", "wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("playerTrain"));
		Assert.Contains("InfoTrainsData.NameUI: 81-717.1", Program.Show());
		Assert.Equal(0.5f, Find<ScrollAutoTrain>().ScrollTrain.horizontalNormalizedPosition, 3);
		Assert.Equal(Scenes.skins[4], Scenes.trainMaterials[1].GetTexture("_MainTex"));

		Run("MenuController.Train3");
		Assert.True(Find<MenuScores>().LockImage.activeSelf);
		Assert.Contains("MenuScores.BlockText: Unlocks at level 40", Program.Show());
		Assert.Equal(1, PlayerPrefs.GetInt("playerTrain"));
	}

	[Fact]
	public void SkinsOfTheChosenTrainCycleBothWays() {
		StartGame();
		// Going back from the first skin wraps to index 3, and going forward from 3 wraps to 0.
		// The material, the saved skin and the colour swatch follow each step.
		Run("MenuController.PlayBtn", "wait 3", "ChangeSkinTrain.ChangeSkinPrev");
		var skin = Find<ChangeSkinTrain>();
		Assert.Equal(Scenes.skins[3], Scenes.trainMaterials[0].GetTexture("_MainTex"));
		Assert.Equal(Scenes.skins[3], SkinSave.GetSkin());
		Assert.Equal((Color)skin.AllColors[3], skin.CurColor.color);
		Run("ChangeSkinTrain.ChangeSkin");
		Assert.Equal(Scenes.skins[0], SkinSave.GetSkin());
		Assert.Equal((Color)skin.AllColors[0], skin.CurColor.color);
	}

	[Fact]
	public void TheInfoCutSceneCyclesItsCamerasAndClosingRestoresTheMenu() {
		StartGame();
		// During the cut scene the UI root and main camera are off. After 9 s the first camera
		// hands over to the second, and closing restores both with every item camera off.
		Run("MenuController.PlayBtn", "wait 3", "MenuController.OpenInfoScroll", "wait 1.1");
		var cut = Find<CutScenesMenu>();
		var item = cut.cameraItems[0];
		Assert.Null(Find<UIRoot>());
		Assert.False(cut.MainCam.activeSelf);
		Assert.True(item.listCameras[0].enabled);
		Run("wait 9");
		Assert.False(item.listCameras[0].enabled);
		Assert.True(item.listCameras[1].enabled);

		Run("MenuController.CloseInfoScroll", "CutScenesMenu.DisableBlack");
		Assert.NotNull(Find<UIRoot>());
		Assert.True(cut.MainCam.activeSelf);
		Assert.All(item.listCameras, c => Assert.False(c.enabled));
	}

	[Fact]
	public void SettingsAreSavedFollowedByTheSourcesAndUsedByTheLevel() {
		StartGame();
		// Check stores systemSpeed 1 and the 0.3 slider sets the music volume. Turning sound off
		// forces volume 0, stops the click source and quiets the menu music. After a restart the
		// off toggle and mph stay shown.
		Run("MenuController.Check", "set GameSettingPanel.Music.value 0.3", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("systemSpeed"));
		Assert.Equal(0.3f, MusicPlayer.Instance.GetComponent<AudioSource>().volume, 3);
		Run("UISoundButton.SwitchSound", "wait 1", "MenuController.PlayClick");
		Assert.False(UserSettings.SoundEnabled);
		Assert.Equal(0f, UserSettings.SoundVolume);
		Assert.False(SoundPlayer.Instance.GetComponent<AudioSource>().isPlaying);
		Assert.InRange(MenuMusic.Instance.GetComponentInChildren<AudioSource>().volume, 0f, 0.2f);

		StartGame();
		Run("wait 0.5");
		Assert.True(Find<MenuButtonSounds>().DisableBtn.activeSelf);
		Assert.Equal(1f, Find<UISoundButton>().off.alpha);
		Assert.Equal(1f, Find<MenuController>().Mph.color.a);
		StartLevel();
		Assert.Contains("UISpeedometer.speedMark: mph", Program.Show());
		Lever(0.6f);
		Run("wait 3");
		// With mph chosen, the label shows the speed times 2.237, rounded to an integer.
		Assert.Equal(Mathf.RoundToInt(Train.player.trainController.speed * 2.237f).ToString(), UISpeedometer.Instance.label.text);
	}

	[Fact]
	public void StatisticsCountUpToTheSavedTotalsWithLevelAndRank() {
		Saved("lvlP", 20); Saved("persImage", 1); Saved("trips", 7); Saved("passengers", 120); Saved("tickets", 3);
		Stats.Money = 310;
		StartGame();
		Run("StatisticPlayer.OpenInfo", "wait 0.1");
		var stats = Find<StatisticPlayer>();
		Assert.True(stats.InfoWindow.activeSelf);
		// After 0.1 s the passenger figure is still counting up (between 1 and 119 of 120). By 3 s
		// every total is shown, the saved lvlP 20 reads as level 21, and the fill is 0.5.
		Assert.InRange(int.Parse(stats.Passengers.text), 1, 119);
		Run("wait 3");
		string shown = Program.Show();
		foreach (string s in new[] { "Trips: 7", "Passengers: 120", "Tickets: 3", "MainLevel: 21", "Zvanie: Driver 2nd class", "NewRank: Next rank at level 40" })
			Assert.Contains("." + s, shown);
		Assert.Equal(0.5f, stats.FillLevel.fillAmount, 3);
		Run("StatisticPlayer.CloseInfo");
		Assert.False(stats.InfoWindow.activeSelf);
	}

	[Fact]
	public void TheRewardAddsMoneyRecomputesTheLevelAndStartsTheCooldown() {
		Stats.Money = 55;
		StartGame();
		Run("RewardedStat.OpenWindow", "RewardedStat.GetReward", "wait 1");
		// The reward adds 15 (55 to 70) and raises lvlP to 2. The cooldown starts at one hour, and
		// the accepted texts allow up to two seconds already gone.
		Assert.Equal(70, Stats.Money);
		Assert.Equal(2, PlayerPrefs.GetInt("lvlP"));
		Assert.Contains("MenuScores.ScoresText: 3", Program.Show());
		var timer = Find<timerContent>();
		Assert.False(timer.ActiveButton.activeSelf);
		Assert.Contains(timer.textTimer.text, new[] { "1:0:0", "0:59:59", "0:59:58" });
		Run("RewardedStat.Close");
		Assert.False(Find<RewardedStat>().WindowReward.activeSelf);
	}

	[Fact]
	public void TheNameIsSavedAndShownNextStart() {
		StartGame();
		// The typed name is saved; on the next start it fills both the field and its placeholder.
		Run("set InputName.inputName.text Anna", "InputName.SetInfo");
		StartGame();
		Assert.Contains("InputName.inputName: Anna", Program.Show());
		Assert.Contains("InputName.placeHolder: Anna", Program.Show());
	}

	[Fact]
	public void ContractAndGirlPanelsOpenAndCloseAndMoreGamesShowsOnlyOnTheMainState() {
		StartGame();
		var daily = Find<DailyContract>();
		Run("DailyContract.OpenMenu");
		// OpenMenu hides the daily button, the GUI containers and the agree image; Agree shows the
		// menu's controls, and Close restores the hidden GUI.
		Assert.False(daily.DailyButton.activeSelf || daily.GuiContainer.Any(g => g.activeSelf) || daily.AgreeImage.activeSelf);
		Run("DailyContract.Agree");
		Assert.True(daily.Menu.activeSelf && daily.AgreeImage.activeSelf && daily.ResumeButton.activeSelf);
		Run("DailyContract.Close");
		Assert.False(daily.Menu.activeSelf);
		Assert.True(daily.DailyButton.activeSelf && daily.GuiContainer.All(g => g.activeSelf));

		var girl = Find<GirlPlayButtonControl>();
		Run("GirlPlayButtonControl.PlayGirl");
		Assert.True(girl.GirlActionBtn.activeSelf);
		Run("wait 3");
		Assert.False(girl.GirlActionBtn.activeSelf);
		Run("GirlPlayButtonControl.Replay");
		Assert.True(girl.GirlIdleBtn.activeSelf);

		// The more-games button shows only on the main menu state and returns after BackBtn.
		var moreGames = Find<MGC>().MGButton;
		Assert.True(moreGames.activeSelf);
		Run("MenuController.PlayBtn", "wait 3");
		Assert.False(moreGames.activeSelf);
		Run("MenuController.BackBtn");
		Assert.True(moreGames.activeSelf);
	}

	[Fact]
	public void ASwipeOnTheTrainChoiceIsLoggedInADevelopmentBuild() {
		// DEVELOPMENT_BUILD is cleared in finally so later tests run without it. The horizontal
		// drag is logged with width 0.3125 and height 0, since the drag has no vertical part.
		Environment.SetEnvironmentVariable("DEVELOPMENT_BUILD", "1");
		try {
			StartGame();
			Run("MenuController.PlayBtn", "wait 3", "drag 900 300 -400 0");
		} finally {
			Environment.SetEnvironmentVariable("DEVELOPMENT_BUILD", null);
		}
		Assert.Contains("WIDTH = 0.3125 HEIGHT = 0", log);
	}

	[Fact]
	public void TheDepotFirstPlaysTheTutorialThenBuysAndPlaysFromTheGarage() {
		Stats.Money = 60;
		StartGame();
		Run("MainMenu.PlayButton", "wait 12");
		// The first play opens the tutorial depot, and its button switches to the garage. Buying
		// Train1 for 50 out of 60 leaves 10, makes it the current prefab and moves on to the map
		// mode.
		Assert.Equal("game", Application.loadedLevelName);
		Assert.NotNull(Find<Tutorial>());
		Run("UITutorialDepoButton.Click", "wait 0.1");
		var menu = Find<MainMenu>();
		Assert.Equal(MainMenu.MenuMode.Garage, menu.mode);

		Run("MainMenu.ChooseTrain1");
		Assert.Equal("Train1(Clone)", menu.depo.currentTrain.name);
		Assert.Contains("MainMenu.buyLabel: 50", Program.Show());
		Run("MainMenu.BuyButton", "key Return");
		Assert.Equal(10, Stats.Money);
		Assert.Equal(1, TrainSpawnManager.currentPrefab);
		Assert.Equal(MainMenu.MenuMode.Map, menu.mode);
		Run("MainMenu.PlayButton");
		Assert.Equal("loading", Application.loadedLevelName);
	}

	[Fact]
	public void TrainsOpenByPlayerLevel() {
		foreach (int level in new[] { 0, 39, 59 }) {
			Saved("lvlP", level);
			StartGame();
			string open = "";
			foreach (int i in new[] { 1, 2, 3, 4 }) {
				Run("MenuController.Train" + i);
				open += Find<MenuScores>().LockImage.activeSelf ? "-" : "o";
			}
			// Level 0 opens only train 1, 39 opens three, and 59 opens all four. lvlP 39 is the
			// one that reads as level 40, the unlock level named in the first test.
			Assert.Equal(level == 0 ? "o---" : level == 39 ? "ooo-" : "oooo", open);
		}
	}

	[Fact]
	public void TheRewardCooldownResumesAfterARestartAndEndsAfterAnHour() {
		// A start 1000 s ago leaves 2600 s, that is 0:43:20, so the timer shows "0:43:". At 3601 s
		// the hour has passed: the flag is cleared and the button is shown.
		foreach (int ago in new[] { 1000, 3601 }) {
			DateTime start = DateTime.Now.AddSeconds(-ago);
			foreach (var (key, value) in new[] { ("yr", start.Year), ("mh", start.Month), ("dy", start.Day), ("hr", start.Hour), ("me", start.Minute), ("sd", start.Second), ("timerReward", 1) })
				Saved(key, value);
			StartGame();
			var timer = Find<timerContent>();
			if (ago == 1000) {
				Assert.StartsWith("0:43:", timer.textTimer.text);
				Assert.True(timer.TimerObj.activeSelf);
				Assert.False(timer.ActiveButton.activeSelf);
			} else {
				Assert.False(timer.TimerObj.activeSelf);
				Assert.True(timer.ActiveButton.activeSelf);
				Assert.Equal(0, PlayerPrefs.GetInt("timerReward"));
				Run("RewardedStat.OpenWindow", "RewardedStat.GetReward", "wait 1");
				Assert.True(timer.textTimer.enabled);
			}
		}
	}

	[Fact]
	public void TheDepotBuysOnlyWhenMoneyCoversThePrice() {
		// Clearing isFirstTime skips the tutorial. Train 2 at 150 costs more than 50, so nothing
		// changes. Train 1 takes all 50, so map 1 cannot be bought and the spawner stays 0.
		Tutorial.isFirstTime = false;
		Stats.Money = 50;
		StartGame();
		Run("NewMainMenu.OnStartGame", "NewMainMenu.EnableTrain 2", "NewMainMenu.Buy");
		Assert.Equal(50, Stats.Money);
		Assert.False(Stats.IsTrainAvailable(2));
		Assert.Equal(0, TrainSpawnManager.currentPrefab);
		Assert.Contains("NewMainMenu.buyText: 150", Program.Show());

		Run("NewMainMenu.EnableTrain 1", "NewMainMenu.Buy", "NewMainMenu.Play", "NewMainMenu.EnableMap 1", "NewMainMenu.Buy");
		Assert.Equal(0, Stats.Money);
		Assert.Equal(1, TrainSpawnManager.currentPrefab);
		Assert.False(Stats.IsLevelAvailable(1));
		Assert.Equal(0, TrainSpawnManager.currentSpawner);
	}
}

/*
 * These tests play the game end to end through GameTest's helpers. StartGame and StartLevel load
 * the game, PlayerPrefs values saved beforehand set the starting level, and Run plays script steps
 * such as "wait n", "tap x y", "drag …" and "Class.Method arg". Program.Show gives the texts on
 * screen. Each test then checks the loaded scene, the singletons such as GameController.Instance
 * and Train.player, and what was saved to PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// The main path through the example's scenes: menu, map, level, stations, passengers, results.
public class PlayTests : GameTest {
	[Fact]
	public void GameStartsOnTheMenuWithLocalizedTexts() {
		StartGame();
		// The menu is the first scene after start. The Show checks below find each label only once
		// its localized text is on screen.
		Assert.Equal("menu", Application.loadedLevelName);
		string shown = Program.Show();
		Assert.Contains("Passangers: Passengers", shown);
		Assert.Contains("Zvanie: Driver 3rd class", shown);
		Assert.Contains("NewRank: Next rank at level 15", shown);
	}

	[Fact]
	public void AnOpenMapLoadsThroughTheLoadingSceneAndALockedOneIsRefused() {
		// The saved level is written before StartGame so the menu reads it. At level 14, map 2
		// stays locked and its message names level 40.
		PlayerPrefs.SetInt("lvlP", 14);
		PlayerPrefs.Save();
		StartGame();
		// Map 1 chosen, then back: a new visit to the maps starts again from map 0.
		Run("MenuController.PlayBtn", "wait 3", "MenuController.GoToMapSelect", "MenuController.ClickMap 1", "MenuController.BackBtn");
		Run("MenuController.PlayBtn", "wait 3", "MenuController.GoToMapSelect", "MenuController.ClickMap 2");
		// The map index is still 0. Map 1 was picked, but leaving through BackBtn reset it, and
		// the locked map 2 does not replace it.
		Assert.Equal(0, PlayerPrefs.GetInt("playerMap"));
		Assert.Contains("Unlocks at level 40", Program.Show());
		Run("MenuController.GoToLevel");
		// GoToLevel passes through the loading scene first. The 12 seconds of game time let game0
		// finish loading.
		Assert.Equal("loading", Application.loadedLevelName);
		Run("wait 12");
		Assert.Equal("game0", Application.loadedLevelName);
	}

	[Fact]
	public void TheLevelSpawnsTheChosenTrainWithItsSkinAndWagon() {
		StartGame();
		Run("MenuController.PlayBtn", "wait 3", "ChangeSkinTrain.ChangeSkin", "MenuController.GoToMapSelect", "MenuController.GoToLevel", "wait 12");
		// The level holds the player's locomotive and one wagon, and the wagon stands at the
		// locomotive's vagonLink.
		Assert.Equal(2, GameController.Instance.trains.Length);
		Assert.True(Train.player.isPlayer);
		Assert.Equal(Scenes.trainMaterials[0], Train.player.GetComponent<Renderer>().sharedMaterial);
		// After one ChangeSkin, the shared train material carries the second skin texture.
		Assert.Equal(Scenes.skins[1], Scenes.trainMaterials[0].GetTexture("_MainTex"));
		Assert.Equal(Train.player.vagonLink.position, GameController.Instance.trains[1].transform.position);
	}

	[Fact]
	public void TheTrainFollowsTheLeverAlongTheRoute() {
		StartLevel();
		float start = Train.player.transform.position.z;
		// Eight seconds at lever 0.6 must reach 8–12 and move the train more than 40 units along
		// z. The wagon must match the locomotive's speed.
		Lever(0.6f);
		Run("wait 8");
		Assert.InRange(Train.player.trainController.speed, 8f, 12f);
		Assert.True(Train.player.transform.position.z > start + 40);
		Assert.Equal(Train.player.trainController.speed, GameController.Instance.trains[1].GetComponent<TrainController>().speed);
		// The speedometer shows speed × 3.6, rounded. For example, 10 → 36.
		Assert.Contains("UISpeedometer.label: " + Mathf.RoundToInt(Train.player.trainController.speed * 3.6f), Program.Show());

		// Dragging the cabin's lever up sets it to full.
		Lever(0f);
		// The lever is set back to 0 first, so the full value can only come from the drag.
		Run("drag 1108 360 0 36");
		Assert.Equal(1f, Train.player.trainUserController.vertical);
	}

	[Fact]
	public void AtAStationTheDoorsOpenOnItsSideAndTheViewGoesOutside() {
		StartLevel();
		DriveToNextStation(9);
		Station station = Train.player.currentStation;
		Assert.Equal("Station0", station.name);
		// Station0 opens only its right-hand doors, and the view moves to the station camera until
		// the doors are switched shut.
		Run("tap 640 360", "wait 2");
		Assert.True(DoorsController.Instance.isRightDoorsOpen());
		Assert.False(DoorsController.Instance.isLeftDoorsOpen());
		Assert.True(station.stationCamera.gameObject.activeSelf);
		Assert.False(Train.player.trainUserController.camInside.gameObject.activeSelf);
		Run("TrainUserControls.SwitchDoors", "wait 2");
		Assert.False(DoorsController.Instance.isOpenDoors());
		Assert.True(Train.player.trainUserController.camInside.gameObject.activeSelf);
	}

	[Fact]
	public void WaitingPassangersWalkIntoTheOpenTrainAndAreCounted() {
		StartLevel();
		DriveToNextStation(9);
		int waiting = Train.player.currentStation.passangers.Count;
		// Passangers must be waiting before the doors open. The 15 seconds give them time to walk
		// in.
		Assert.True(waiting > 0);
		Run("TrainUserControls.SwitchDoors", "wait 15");
		int carried = GameController.Instance.passangersTransfered;
		Assert.True(carried > 0);
		// The level's count must equal what the train's holders contain. The label shows it
		// against 20.
		Assert.Equal(carried, Object.FindObjectsOfType<TrainPassangersHolder>().Sum(h => h.count));
		Assert.Contains("UIPassangersCount.label: " + carried + "/20", Program.Show());
	}

	[Fact]
	public void CarryingEnoughPassangersWinsAndTheResultsAreSaved() {
		StartLevel();
		Stats.Money = 50;
		// Money starts at 50 with one fine, so the result can be traced. For example, 20 carried
		// gives 50 + 2·20 − 2 = 88.
		GameController.Instance.tickets = 1;
		DriveToNextStation(9);
		Run("TrainUserControls.SwitchDoors", "wait 15", "TrainUserControls.SwitchDoors", "wait 3");
		DriveToNextStation(14);
		Run("TrainUserControls.SwitchDoors", "wait 20");
		Assert.Equal(NGameMenu.NGameMenuState.Win, NGameMenu.Instance.State);
		int carried = PlayerPrefs.GetInt("passengers");
		Assert.True(carried >= 20);
		Assert.Equal(1, PlayerPrefs.GetInt("trips"));
		Assert.Equal(1, PlayerPrefs.GetInt("tickets"));
		Assert.Equal(50 + 2 * carried - 2, Stats.Money);
		int level = PlayerPrefs.GetInt("lvlP");
		// The saved level must be the rank whose threshold bracket holds the new money:
		// lvlCur[level−1] ≤ money < lvlCur[level].
		Assert.True(level > 0 && UtilSkill.Instance.lvlCur[level - 1] <= Stats.Money && Stats.Money < UtilSkill.Instance.lvlCur[level]);
		Assert.Contains("UICoinCounter.goldCount: " + Stats.Money, Program.Show());
	}

	/// A level won with one passenger and the given fines, from the given saved level and money.
	void WinWithOnePassanger(int level, int money, int tickets) {
		PlayerPrefs.SetInt("lvlP", level);
		PlayerPrefs.Save();
		StartLevel();
		Stats.Money = money;
		GameController.Instance.passangersTransfered = 1;
		GameController.Instance.tickets = tickets;
		Run("NGameMenu.OnWon", "wait 3");
	}

	[Fact]
	public void ResultsAfterAFineShowTheSavedLevel() {
		// With one passenger and one fine the money stays at 86 (86 + 2 − 2). The level stays 3,
		// and the results show it as 4.
		WinWithOnePassanger(3, 86, 1);
		Assert.Equal(86, Stats.Money);
		Assert.Equal(3, PlayerPrefs.GetInt("lvlP"));
		Assert.Contains("UICoinCounter.LevelMain: 4", Program.Show());
	}

	[Fact]
	public void ResultsThatReachTheNextRankShowItsImage() {
		// With no fine, 979 becomes 981 by the formula above. The rank image index saved is 2, and
		// it appears in the second texture slot.
		WinWithOnePassanger(38, 979, 0);
		WinLoosePers pers = WinLoosePers.Instance;
		Assert.Equal(2, PlayerPrefs.GetInt("persImage"));
		Assert.True(pers.PersTexture[1].enabled);
		Assert.Equal(pers.PersImage[2], pers.PersTexture[1].mainTexture);
	}
}

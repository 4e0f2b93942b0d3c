/*
 * These tests check the rules the menus and the level depend on. They build game components on
 * bare GameObjects and wire them by hand where a scene normally would, then advance the engine
 * with EngineHost.Step and EngineHost.Run. They cover settings saved to PlayerPrefs with their
 * events, door timing, pause states and localization.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// The rules the menus and the level rest on, through the game's own classes.
public class RulesTests : GameTest {
	[Fact]
	public void SettingsAreSavedAndRaiseTheirEvents() {
		// Both settings events share one counter. It is unsubscribed before the asserts so it does
		// not outlive the test.
		int raised = 0;
		System.Action count = () => raised++;
		UserSettings.SoundVolumeChanged += count;
		UserSettings.SoundChanged += count;
		var panel = new GameObject("Settings").AddComponent<GameSettingPanel>();
		panel.Music = new GameObject("Music").AddComponent<UISlider>();
		panel.Sound = new GameObject("Sound").AddComponent<UISlider>();
		// The slider calls SetSoundVolume as a scene's wiring would. Moving it to 0 must raise
		// both the volume and the on/off events, which gives 2.
		panel.Sound.onChange.Add(new EventDelegate(panel, "SetSoundVolume"));

		panel.Sound.value = 0f;
		UserSettings.SoundVolumeChanged -= count;
		UserSettings.SoundChanged -= count;

		Assert.Equal(2, raised);
		// The prefs file is reopened so the asserts read what was written to disk, not only what
		// is in memory.
		PlayerPrefs.Open(prefsFile);
		Assert.Equal(0f, UserSettings.SoundVolume);
		Assert.False(UserSettings.SoundEnabled);
		Assert.True(UserSettings.MusicEnabled);
		Assert.Equal(1f, UserSettings.MusicVolume);
	}

	[Fact]
	public void DoorsReadOpenOnlyOnceFullyOpenAndIgnoreSwitchesWhileMoving() {
		var train = new GameObject("Train").AddComponent<Train>();
		train.leftDoors = new[] { new GameObject("Left").AddComponent<Doors>() };
		train.rightDoors = new[] { new GameObject("Right").AddComponent<Doors>() };
		GameController.Instance.trains = new[] { train };
		GameController.Instance.enabled = false; // no level around it for its Update to read
		var doors = new GameObject("DoorsController").AddComponent<DoorsController>();
		// UpdateDoors picks up the train's left and right doors through GameController.
		doors.UpdateDoors();

		// A station with doors on both sides: TrainUserControls switches all, then each side.
		doors.SwtichAllDoors();
		doors.SwtichAllDoors(true);
		doors.SwtichAllDoors(false);
		// The side switches come while the doors are moving, so both sides still end up open. They
		// read closed until about a second has passed.
		Assert.False(doors.isOpenDoors());
		EngineHost.Run(1.1f);
		Assert.True(doors.isLeftDoorsOpen());
		Assert.True(doors.isRightDoorsOpen());

		doors.SwtichAllDoors(false);
		// Closing takes between 0.5 and 1.1 seconds. Until it finishes, the right doors still read
		// open, while the left ones keep isOpenDoors true.
		EngineHost.Run(0.5f);
		Assert.True(doors.isRightDoorsOpen());
		EngineHost.Run(0.6f);
		Assert.False(doors.isRightDoorsOpen());
		Assert.True(doors.isOpenDoors());
	}

	[Fact]
	public void GameMenuStatesStopTimeAndShowTheirPanels() {
		var menu = new GameObject("NGameMenu").AddComponent<NGameMenu>();
		var shower = new GameObject("Shower").AddComponent<NGameMenuStateShower>();
		// The shower's panel is active only in the Pause state. Each Step lets its Update apply
		// the state.
		shower.showOnlyOn = NGameMenu.NGameMenuState.Pause;
		shower.objects = new[] { new GameObject("PausePanel") };
		EngineHost.Step(Program.FrameTime);
		Assert.Equal(NGameMenu.NGameMenuState.Normal, menu.State);
		Assert.False(shower.objects[0].activeSelf);

		menu.OnPauseButton_Click();
		EngineHost.Step(Program.FrameTime);
		// Pausing stops game time, and resuming sets it back to 1.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(shower.objects[0].activeSelf);

		menu.OnResumeButton_Click();
		Assert.Equal(NGameMenu.NGameMenuState.Normal, menu.State);
		Assert.Equal(1f, Time.timeScale);
		menu.OnLost();
		Assert.Equal(NGameMenu.NGameMenuState.Loss, menu.State);

		// An ended game neither pauses nor resumes.
		menu.OnPauseButton_Click();
		Assert.Equal(1f, Time.timeScale);
		menu.OnResumeButton_Click();
		Assert.Equal(NGameMenu.NGameMenuState.Loss, menu.State);
	}

	[Fact]
	public void LocalizatorFormatsKeysAndKeepsUnknownOnes() {
		// The "block" text takes the level as its format argument. A key with no entry comes back
		// unchanged.
		Assert.Equal("Unlocks at level 15", string.Format(Localizator.GetString("block"), 15));
		Assert.Equal("no_such_key", Localizator.Localize("no_such_key"));
		var label = new GameObject("Label").AddComponent<LocalizedUILabel>();
		label.text = "Passangers";
		// The label swaps its text for the translation within one frame.
		EngineHost.Step(Program.FrameTime);
		Assert.Equal("Passengers", label.text);
	}
}

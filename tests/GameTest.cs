using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each test starts from a reset engine and empty PlayerPrefs in a file of its own, and fails when
/// the engine logs an exception.
public abstract class GameTest : IDisposable {
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
	/// The engine's log lines during the test (the stats server stand-in logs from its own thread).
	protected readonly List<string> log = new List<string>();
	readonly Action<string> keptLog = EngineHost.Log;

	protected GameTest() {
		EngineHost.Reset();
		PlayerPrefs.Open(prefsFile);
		EngineHost.Log = line => { lock (log) log.Add(line); };
	}

	public void Dispose() {
		EngineHost.Log = keptLog;
		File.Delete(prefsFile);
		string exception;
		lock (log) exception = log.Find(line => line != null && line.StartsWith("Exception:"));
		Assert.True(exception == null, exception);
	}

	/// Starts the example as a user does: scene 0 loaded, the saved prefs read.
	protected void StartGame() { Program.Start(prefsFile); }

	protected static void Run(params string[] commands) {
		foreach (string command in commands) {
			string output = Program.Run(command);
			Assert.False(output.StartsWith("error"), command + ": " + output);
		}
	}

	/// From the menu to map 0 loaded with train 0, as the menu's buttons do it.
	protected void StartLevel() {
		StartGame();
		Run("MenuController.PlayBtn", "wait 3", "MenuController.GoToMapSelect", "MenuController.ClickMap 0", "MenuController.GoToLevel", "wait 12");
		Assert.Equal("game0", Application.loadedLevelName);
	}

	protected static void Lever(float value) {
		Run("set UISpeedLeveler.slider.value " + value.ToString(System.Globalization.CultureInfo.InvariantCulture), "UISpeedLeveler.OnChange");
	}

	/// Drives from the start or a station to the next one and stops there.
	protected static void DriveToNextStation(float seconds) {
		Lever(0.6f);
		Run("wait " + seconds);
		Lever(0f);
		Run("wait 10");
	}
}

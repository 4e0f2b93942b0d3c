/*
 * These tests check the services around the game. They cover the NativeInfo analytics bridge,
 * whose Java calls are checked in the shared log, and stats reporting to the server under a kept
 * login id. They also cover banner and interstitial layout with its music handling, and
 * VoiceManager's recording. The constructor and Dispose use reflection to reset static state that
 * EngineHost.Reset leaves in place: the Impression event, hasBanner, DebugMode and NativeInfo's
 * eventGenerator. Logged searches the log for a fragment, and Until advances frames until a
 * condition holds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using AMConfigsParser;
using AMEvents.Ad;
using AnalytiAll;
using UnityEngine;
using Xunit;

/// Services and devices: the analytics bridge, stats reporting, ads and banners, voice recording.
public class ServiceTests : GameTest, IDisposable {
	public ServiceTests() {
		// Each test starts with no Impression handlers left over from another test.
		ClearImpression();
	}

	// Static state outlives EngineHost.Reset: put back what these tests set.
	public new void Dispose() {
		ClearImpression();
		AMBuildParamsInside.hasBanner = false;
		NativeInfo.DebugMode = false;
		// The generator is cleared so the next test starts before any StartApp, as
		// EventsBeforeStartAppAreDropped expects.
		typeof(NativeInfo).GetField("eventGenerator", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		base.Dispose();
	}

	// Tests add their own handlers to the static event.
	static void ClearImpression() {
		typeof(Interstitial).GetField("Impression", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	/// <summary>
	/// The log is searched while holding its own lock.
	/// </summary>
	bool Logged(string part) { lock (log) return log.Any(l => l.Contains(part)); }

	// Runs frames until the stats server has answered.
	void Until(Func<bool> done) {
		// Frames run until the condition holds. The limit is 20 seconds of wall-clock time, not
		// game time.
		for (var clock = Stopwatch.StartNew(); !done(); EngineHost.Step(Program.FrameTime))
			Assert.True(clock.Elapsed.TotalSeconds < 20, "timed out");
	}

	// The info window's buttons as the menu wires them (the active one of that name).
	static UIButton Button(string name) { return UnityEngine.Object.FindObjectsOfType<UIButton>().Single(b => b.name == name); }

	[Fact]
	public void VoiceIsRecordedAtAStationAndPlayedBack() {
		StartLevel();
		DriveToNextStation(9);
		Run("TrainUserControls.SwitchDoors", "wait 2");
		VoiceManager voice = VoiceManager.Instance;
		var source = voice.GetComponent<AudioSource>();
		// The microphone button appears once the doors are open at a station.
		Assert.True(voice.MicObj.activeSelf);

		Run("VoiceManager.ClickRecord");
		// Recording starts a 10-second "Microphone" clip and turns music and sound down to 0.25.
		Assert.Equal(("Microphone", 10f), (source.clip.name, source.clip.length));
		Assert.Equal((0.25f, 0.25f), (UserSettings.MusicVolume, UserSettings.SoundVolume));
		// A 3-second take is played back. Once it ends, the clip is cleared and both volumes
		// return to 1.
		Run("wait 3", "VoiceManager.PopUpEnd", "VoiceManager.ClickRecord");
		Assert.True(source.isPlaying);
		Run("wait 3.5");
		Assert.False(source.isPlaying);
		Assert.Null(source.clip);
		Assert.Equal((1f, 1f), (UserSettings.MusicVolume, UserSettings.SoundVolume));

		Run("TrainUserControls.SwitchDoors", "wait 2");
		// Closing the doors hides the microphone button again.
		Assert.False(voice.MicObj.activeSelf);
	}

	[Fact]
	public void ATakeOfTwoSecondsOrLessIsNotPlayedAndTenSecondsEndATake() {
		var source = new GameObject("Voice").AddComponent<AudioSource>();
		VoiceManager voice = Scenes.Fill(source.gameObject.AddComponent<VoiceManager>());
		voice.isStation = true;
		EngineHost.Step(Program.FrameTime);
		// Takes of 1.5 and 1 seconds are never played back.
		foreach (float take in new[] { 1.5f, 1f }) {
			voice.ClickRecord();
			EngineHost.Run(take);
			voice.PopUpEnd();
			voice.ClickRecord();
			Assert.False(source.isPlaying);
		}

		voice.ClickRecord();
		// With no PopUpEnd, the take ends on its own after 10 seconds and plays.
		EngineHost.Run(10.1f);
		Assert.True(source.isPlaying);
		Assert.Equal((1f, 1f), (UserSettings.MusicVolume, UserSettings.SoundVolume));
	}

	[Fact]
	public void AnalyticsCallsReachTheJavaSideWithTheirArgumentsInOrder() {
		// With DebugMode on, NativeInfo's own trace lines are expected next to the Java calls.
		NativeInfo.DebugMode = true;
		NativeInfo.StartApp();
		NativeInfo.startScene(3, "game0");
		NativeInfo.lootConsume("coins", 15, "ticket");
		NativeInfo.inappPurchaseRefunded("train2");
		NativeInfo.PauseApp();
		Assert.True(Logged(".LifecycleListener.onApplicationStart(com.unity3d.player.UnityPlayerActivity)"));
		Assert.True(Logged(".EventGenerator.generateStartSceneEvent(3, game0)"));
		// The argument order changes on the way. lootConsume("coins", 15, "ticket") arrives as
		// (coins, ticket, 15).
		Assert.True(Logged(".EventGenerator.generateLootConsumeEvent(coins, ticket, 15)"));
		Assert.True(Logged(".EventGenerator.generateInAppPurchaseRefundedEvent(train2)"));
		Assert.True(Logged("NativeInfo: Call Native. inappPurchaseRefunded with: "));
		Assert.True(Logged(".EventGenerator.generateInAppPurchaseRefundedEvent. inappItemID: train2"));
		Assert.True(Logged(".LifecycleListener.onApplicationStop()"));
	}

	[Fact]
	public void EventsBeforeStartAppAreDropped() {
		NativeInfo.buttonClick("play");
		NativeInfo.LogEvent("shop", new Dictionary<string, string> { { "item", "train2" } });
		// Before StartApp no Java call is logged. After ResumeApp, the same click goes through.
		Assert.False(Logged("Java "));
		NativeInfo.ResumeApp();
		NativeInfo.buttonClick("play");
		Assert.True(Logged(".EventGenerator.generateButtonClickEvent(play)"));
	}

	[Fact]
	public void EventDataGoesAsAMapOfEveryPairAndNoDataSendsNothing() {
		NativeInfo.StartApp();
		NativeInfo.LogEvent("shop", new Dictionary<string, string> { { "item", "train2" }, { "price", "15" }, { "map", "0" } });
		NativeInfo.LogTimedEvent("ride", new Dictionary<string, string> { { "map", "1" } });
		NativeInfo.LogEvent("empty", new Dictionary<string, string>());
		NativeInfo.LogEvent("none", null);
		// The pairs arrive as one map in insertion order, and an empty dictionary still sends {}.
		Assert.True(Logged(".EventGenerator.generateLogEvent(shop, {item=train2, price=15, map=0})"));
		Assert.True(Logged(".EventGenerator.generateLogTimedEvent(ride, {map=1})"));
		Assert.True(Logged(".EventGenerator.generateLogEvent(empty, {})"));
		Assert.False(Logged("generateLogEvent(none"));
		// A null dictionary sends no event, and the log shows a NullReferenceException error
		// instead.
		Assert.True(Logged("Error: NativeInfo: System.NullReferenceException"));
	}

	[Fact]
	public void StatsGoToTheServerUnderTheKeptLoginId() {
		StartGame();
		// On first start, the server's answer for the device id becomes the LoginId kept in
		// PlayerPrefs.
		Until(() => PlayerPrefs.HasKey("LoginId"));
		string id = PlayerPrefs.GetString("LoginId");
		Assert.True(Logged("Stats server: newUser userID=" + SystemInfo.deviceUniqueIdentifier + "&appName="));
		Assert.True(Logged(" -> " + id));

		Button("InfoOpenButton").OnClick();
		Assert.True(StatisticPlayer.Instance.InfoWindow.activeSelf);
		Run("wait 3.5");
		Button("InfoCloseButton").OnClick();
		Assert.False(StatisticPlayer.Instance.InfoWindow.activeSelf);
		Until(() => Logged("Stats server: infoClick") && Logged("Stats server: timeInfo"));
		Assert.True(Logged("Stats server: infoClick userID=" + id + "&appName="));
		Assert.True(Logged("Stats server: timeInfo userID=" + id + "&appName="));
		// The window was open for 3.5 seconds, and the report says 3.
		Assert.True(Logged("&timeStemp=3"));

		StartGame();
		// A second start reports under the kept id instead of asking for a new one.
		Until(() => Logged("Stats server: userID userID=" + id));
	}

	[Fact]
	public void WithABannerTheResultsMakeRoomAndAnAdSilencesTheMusicTillTheGameGoesOn() {
		// hasBanner is set before StartLevel so the results panels take the banner anchors.
		AMBuildParamsInside.hasBanner = true;
		StartLevel();
		var settings = UnityEngine.Object.FindObjectOfType<UIBannerSettings>();
		Assert.Equal(settings.bannerRect.anchorMin, settings.itemCanvas[0].anchorMin);
		Assert.Equal(settings.bannerNextMap.anchorMax, settings.btnsNextMap[0].anchorMax);
		Assert.Equal(settings.bannerNextLvl.anchorMin, settings.btnsNextLevel[0].anchorMin);

		int shown = 0;
		Interstitial.Impression += () => shown++;
		var manual = UnityEngine.Object.FindObjectOfType<BannerManual>();
		manual.ShowBanner();
		// ShowBanner hides both music objects, and they return on the next frame.
		Assert.False(MusicPlayer.Instance.gameObject.activeSelf || MenuMusic.Instance.gameObject.activeSelf);
		EngineHost.Step(Program.FrameTime);
		Assert.True(MusicPlayer.Instance.gameObject.activeSelf && MenuMusic.Instance.gameObject.activeSelf);
		Run("BannerManual.OnApplicationFocus false", "BannerManual.OnApplicationFocus true");
		Assert.Equal(3, shown);
	}

	[Fact]
	public void TheMenuBannerLaysOutOnlyWhenTheBuildHasOneAndAnAdStopsTheMusicTillATap() {
		StartGame();
		var banner = UnityEngine.Object.FindObjectOfType<BannerSetup>();
		Run("BannerSetup.SetBanner");
		// Without a banner, the offsets are 0 and the banner stays hidden. With one, all three
		// move to 115.
		Assert.Equal((0, 0, 0), (banner.menuWidget.bottomAnchor.absolute, banner.userWidget.bottomAnchor.absolute, banner.bannerWidget.topAnchor.absolute));
		Assert.False(banner.bannerWidget.gameObject.activeSelf);
		AMBuildParamsInside.hasBanner = true;
		Run("BannerSetup.SetBanner");
		Assert.Equal((115, 115, 115), (banner.menuWidget.bottomAnchor.absolute, banner.userWidget.bottomAnchor.absolute, banner.bannerWidget.topAnchor.absolute));
		Assert.True(banner.bannerWidget.gameObject.activeSelf);

		Interstitial.ShowInterstitial();
		Run("wait 1");
		Assert.False(MusicPlayer.Instance.gameObject.activeSelf);
		// After an interstitial the music stays off until the screen is tapped.
		Run("tap 10 10");
		Assert.True(MusicPlayer.Instance.GetComponent<AudioSource>().isPlaying);
	}
}

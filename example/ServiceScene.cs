using UnityEngine;
using UnityEngine.UI;

/// The services' objects: stats reporting and the banner layout in the menu, ads and banners in the levels.
public static partial class Scenes {
	// The stats server stand-in, started once a process by Program.Start; the menu's StatUser reports to it.
	public static StatsServer statsServer;

	static void Services(string scene, Transform ui) {
		if (scene == "menu") {
			var user = Add<StatUser>("StatUser");
			user.serverURL = statsServer.url;
			// StatisticPlayer's info window opens and closes by these buttons, which tell StatUser too.
			var stats = ui.GetComponentInChildren<StatisticPlayer>();
			InfoButton("InfoOpenButton", stats.LevelTop, "OpenInfo", stats, user);
			InfoButton("InfoCloseButton", stats.InfoWindow, "CloseInfo", stats, user);

			var banner = Add<BannerSetup>("BannerSetup", ui);
			banner.uiRoot = ui.GetComponent<UIRoot>();
			banner.menuWidget = Add<UIWidget>("MenuWidget", ui);
			banner.userWidget = Add<UIWidget>("UserWidget", ui);
			banner.bannerWidget = Add<UIWidget>("BannerWidget", ui);
			banner.bannerWidget.gameObject.SetActive(false);
			Add<StopForceMusic>("StopForceMusic");
			return;
		}
		Add<StopForceMusicGame>("StopForceMusicGame");
		var manual = Add<BannerManual>("BannerManual", ui);
		manual.img = new Image[1];
		Fill(manual);

		// The results screen's uGUI parts and the places they move to when the build shows a banner.
		var canvas = Obj("BannerCanvas").transform;
		var settings = canvas.gameObject.AddComponent<UIBannerSettings>();
		settings.bannerRect = Anchored("BannerRect", canvas, 0f, 0.16f, 1f, 1f);
		settings.bannerNextMap = Anchored("BannerNextMap", canvas, 0.7f, 0.17f, 0.95f, 0.29f);
		settings.bannerNextLvl = Anchored("BannerNextLvl", canvas, 0.05f, 0.17f, 0.3f, 0.29f);
		settings.itemCanvas = new[] { Anchored("ItemCanvas", canvas, 0f, 0f, 1f, 1f) };
		settings.btnsNextMap = new[] { Anchored("NextMapButton", canvas, 0.7f, 0f, 0.95f, 0.12f) };
		settings.btnsNextLevel = new[] { Anchored("NextLevelButton", canvas, 0.05f, 0f, 0.3f, 0.12f) };
	}

	static void InfoButton(string name, GameObject parent, string method, params MonoBehaviour[] targets) {
		var button = Add<UIButton>(name, parent.transform);
		foreach (MonoBehaviour target in targets) button.onClick.Add(new EventDelegate(target, method));
	}

	static RectTransform Anchored(string name, Transform parent, float minX, float minY, float maxX, float maxY) {
		var rect = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
		rect.SetParent(parent, false);
		rect.anchorMin = new Vector2(minX, minY);
		rect.anchorMax = new Vector2(maxX, maxY);
		return rect;
	}
}

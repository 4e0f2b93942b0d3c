/*
 * Drives the main menu from the title screen through train selection and map selection into a game
 * scene. It keeps the current step in StatusMenu and switches camera tweens, canvases and buttons
 * to match it. PlayBtn starts this path with timed Invoke calls. The Train methods and ClickMap
 * ask MenuScores whether the choice is unlocked before saving it to PlayerPrefs. BackBtn returns
 * everything to the main step, and the chosen scene name is read only by GoToLevel.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;

public class MenuController: MonoBehaviour {
	/// <summary>
	/// Assigned in Start rather than Awake, so it is still null for any caller that runs before
	/// this object's Start.
	/// </summary>
	public static MenuController Instance;
	public CutScenesMenu CutSceneScript;
	/// <summary>
	/// Menu steps. StatusMenu holds the current one, and ResumeBlur, EnableBlur, BackBtn,
	/// ActivePanel and ActiveInfoBtn branch on it.
	/// </summary>
	public enum statusMenu {
		main,
		selectTrains,
		selectMap
	}

	public GameObject LevelContainer;
	public GameObject DailyContract;
	public GirlPlayButtonControl gpB;
	public TweenTransform handle;
	public TweenTransform BackTween;
	public Transform levelPointTo;
	public Transform levelPointFrom;


	public TweenRotation rotationCam;
	public TweenAlpha LogoGame;
	public TweenTransform Girl;

	/// <summary> Height after selecting train </summary>
	public TweenScale[] trainScale = new TweenScale[4];
	public BlurOptimized blurEffect;
	public GameObject[] trainBack = new GameObject[4];

	/// <summary>
	/// Camera targets indexed by train number; ChangeCamPos tweens to posCam[i], so each index
	/// passed to SelectTrain needs an entry here.
	/// </summary>
	public Transform[] posCam = new Transform[4];
	/// <summary>
	/// The camera's local position captured in Start; BackBtn tweens the camera back to it.
	/// </summary>
	private Vector3 currentPosCam;

	/// <summary> logos of particular trains on LensGUI </summary>
	public GameObject[] LensTrains;

	/// <summary> Train choose menu GUI (maps, trains...) </summary>
	public GameObject TrainChooseGUI;

	/// <summary>
	/// The logos trains for opacity setup when player selected.
	/// </summary>
	public Image[] logosTrains;

	/// <summary> State Number for kph/mph button  </summary>
	private int stateNum = 1;

	/// <summary>
	/// Index of the train last picked by Train1 to Train4; OpenInfoScroll passes it to the cut
	/// scene script.
	/// </summary>
	private int currentTrain = 0;

	public TweenPosition tweenCam;
	public Transform CameraTransform;

	/// <summary> Kph label </summary>
	public UILabel Kph;
	/// <summary> Mph label </summary>
	public UILabel Mph;

	// UI groups, functions, scoremenuController class
	public GameObject CanvasSelectTrains;
	public GameObject CanvasSelectMaps;
	public GameObject InfoTrainButton;
	public GameObject InfoScroll;

	public GameObject InfoBtn;
	public GameObject NextButton;

	public MenuScores scoresController;
	public GameObject TrainsUI;
	public GameObject MapsContainer;
	public GameObject CloseInfo;
	public TweenAlpha HelpTween;
	public TweenAlpha YourProfile;
	public GameObject UIRoot;
	public GameObject SettingsPanel;

	public GameObject NextBtnMap;

	public GameObject[] Helps;

	/// <summary>
	/// Map index saved under the playerMap key, 0 if it was never set; the setter saves at once, so
	/// the choice outlasts a scene load.
	/// </summary>
	public int MapSelect {
		get { return PlayerPrefs.GetInt("playerMap", 0); }
		set {
			PlayerPrefs.SetInt("playerMap", value);
			PlayerPrefs.Save();
		}
	}

	void Start () {
		Instance = this;
		StatusMenu = statusMenu.main;
		currentPosCam = CameraTransform.localPosition;
		currentTrain = 0;
		inactive.a = 0.5f;
		active.a = 1f;

		// firstLaunch goes from 0 to 1 in ActivePanel, when the help first plays, and from 1 to 2
		// here on a later menu start, so the profile tween plays once, after the help.
		if (PlayerPrefs.GetInt("firstLaunch") == 1) {
			YourProfile.ResetToBeginning();
			YourProfile.PlayForward();
			PlayerPrefs.SetInt("firstLaunch", 2);
			PlayerPrefs.Save();
		}
		// stateNum starts at 1, which shows kph. One Check flips it to -1, shows mph and saves
		// systemSpeed as 1 again, so a saved mph choice is restored.
		if (PlayerPrefs.GetInt("systemSpeed", 0) != 0)
			Check();
		// This default matches map 0 until ClickMap or GoToMapSelect changes it.
		nameScene = "game0";
	}

	/// <summary>
	/// The tween starts from wherever the camera is now, so picking again mid-tween begins at the
	/// current spot and not at the tween's old start point.
	/// </summary>
	private void ChangeCamPos(int i) {
		tweenCam.from = new Vector3(CameraTransform.localPosition.x, CameraTransform.localPosition.y, CameraTransform.localPosition.z);
		tweenCam.to = new Vector3(posCam[i].localPosition.x, posCam[i].localPosition.y, posCam[i].localPosition.z);
		tweenCam.ResetToBeginning();
		tweenCam.PlayForward();
	}

	/// <summary>
	/// Turns off every train back, shrinks every scale tween and hides every lens logo, then
	/// enables only the ones at num. num must be a valid index in trainBack, trainScale, LensTrains
	/// and posCam.
	/// </summary>
	private void SelectTrain(int num) {
		ChangeCamPos(num);
		foreach (GameObject back in trainBack) {
			back.SetActive(false);
		}
		foreach (TweenScale scale in trainScale) {
			scale.PlayReverse();
		}
		foreach (GameObject obj in LensTrains) {
			obj.SetActive(false);
		}
		LensTrains[num].SetActive(true);
		trainBack[num].SetActive(true);
		trainScale[num].ResetToBeginning();
		trainScale[num].PlayForward();
	}

	/// <summary>
	/// Change speed indicator in size-up part of settings screen. Calls whenever the player modifies settings
	/// </summary>
	public void Check () {
		// Each call flips the sign. Positive shows kph and saves systemSpeed 0; negative shows mph
		// and saves 1. Two calls bring back the earlier display.
		stateNum *= -1;
		if (stateNum > 0) {
			Mph.color = new Color(1f, 1f, 1f, 0.5f);
			Kph.color = new Color(1f, 1f, 1f, 1f);
			handle.PlayReverse();
			PlayerPrefs.SetInt("systemSpeed", 0);
			PlayerPrefs.Save();
		} else {
			Kph.color = new Color(1f, 1f, 1f, 0.5f);
			Mph.color = new Color(1f, 1f, 1f, 1f);
			handle.PlayForward();
			PlayerPrefs.SetInt("systemSpeed", 1);
			PlayerPrefs.Save();
		}
	}

	private Color inactive;
	private Color active;

	/// <summary>
	/// Undoes EnableBlur for the current step; in the main step only the blur itself changes.
	/// </summary>
	public void ResumeBlur() {
		blurEffect.enabled = false;
		switch (StatusMenu) {
			case statusMenu.selectTrains:
				CanvasSelectTrains.SetActive(true);

				NextButton.SetActive(true);
				break;
			case statusMenu.selectMap:
				CanvasSelectMaps.SetActive(true);
				break;
		}
	}

	public void EnableBlur() {
		blurEffect.enabled = true;
		switch (StatusMenu) {
			case statusMenu.selectTrains:
				CanvasSelectTrains.SetActive(false);
				NextButton.SetActive(false);

				break;
			case statusMenu.selectMap:
				CanvasSelectMaps.SetActive(false);
				break;
		}
	}

	/// <summary>
	/// Staged by delay: at 1.7 s DelaySelect picks train 0 and enters selectTrains, and at 2.7 s
	/// ActivePanel slides the panel in. The Girl tween starts at once.
	/// </summary>
	public void PlayBtn () {
		SoundPlayer.Instance.PlayClick();
		DailyContract.SetActive(false);
		Invoke("DelaySelect", 1.7f);
		Invoke("ActivePanel", 2.7f);
		Girl.PlayForward();
	}

	/// <summary>
	/// StatusMenu is set after Train1, but ActiveInfoBtn, which Train1 schedules 1 s ahead and
	/// which needs selectTrains, runs later and so still sees the new step.
	/// </summary>
	void DelaySelect () {
		SelectTrain(0);
		Train1();
		ChangeSkinTrain.selectedSkin = 0;
		StatusMenu = statusMenu.selectTrains;
	}

	/// <summary>
	/// Slides the back panel from levelPointFrom to levelPointTo; BackBtn plays the same tween with
	/// the two points swapped.
	/// </summary>
	private void ActivePanel () {
		BackTween.from = levelPointFrom;
		BackTween.to = levelPointTo;
		BackTween.ResetToBeginning();
		BackTween.PlayForward();
		// If settings were opened during the PlayBtn delay, the train GUI stays hidden here;
		// SettingsOff shows it later.
		if (!SettingsPanel.activeSelf) {
			TrainChooseGUI.SetActive(true);
			NextButton.SetActive(true);
		}
		if (StatusMenu == statusMenu.selectTrains) {
			InfoTrainButton.SetActive(true);
		}
		InfoBtn.SetActive(true);
		TrainsUI.SetActive(true);
		// On the first menu run only, this shows the help and marks firstLaunch as 1, which lets
		// Start play the profile tween on a later run.
		if (PlayerPrefs.GetInt("firstLaunch", 0) == 0) {
			HelpTween.ResetToBeginning();
			HelpTween.PlayForward();
			PlayerPrefs.SetInt("firstLaunch", 1);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Returns to the main step: reverses the panel slide, hides the open step's canvas and tweens
	/// the camera from its current spot to the position saved in Start.
	/// </summary>
	public void BackBtn() {
		BackTween.from = levelPointTo;
		BackTween.to = levelPointFrom;
		BackTween.ResetToBeginning();
		BackTween.PlayForward();
		scoresController.disableLock();
		LogoGame.PlayReverse();
		Girl.ResetToBeginning();
		gpB.Replay();
		// The step canvases are checked before StatusMenu is reset below, because these branches
		// need the old value.
		if (StatusMenu == statusMenu.selectMap) {
			MapsContainer.GetComponent<TweenAlpha>().PlayReverse();
			CanvasSelectMaps.SetActive(false);
		}
		if (StatusMenu == statusMenu.selectTrains) {
			CanvasSelectTrains.SetActive(false);
			InfoBtn.SetActive(false);
		}
		StatusMenu = statusMenu.main;
		tweenCam.from = new Vector3(CameraTransform.localPosition.x, CameraTransform.localPosition.y, CameraTransform.localPosition.z);
		tweenCam.to = new Vector3(currentPosCam.x, currentPosCam.y, currentPosCam.z);
		tweenCam.ResetToBeginning();
		tweenCam.PlayForward();
		rotationCam.ResetToBeginning();
		NextButton.SetActive(false);
		NextBtnMap.SetActive(false);
	}
	public statusMenu StatusMenu;
	/// <summary>
	/// Train1 to Train4 share one pattern. Each moves the scroll and records the train. Only if
	/// MenuScores grants access does it save playerTrain, show that train's logo at full alpha and
	/// the others at 0.5, and set the skin fields. SelectTrain runs either way, so locked trains
	/// can still be viewed. For train index t, selectedSkin is 4t and N is 4t + 4.
	/// </summary>
	public void Train1() {
		// Cancels any pending ActiveInfoBtn, so quick repeated picks leave only the newest 1 s
		// delay.
		CancelInvoke("ActiveInfoBtn");
		ScrollAutoTrain.Instance.ChangeScroll(0);
		currentTrain = 0;
		TrainSpawnManager.currentPrefab = currentTrain;
		if (scoresController.checkAccess(currentTrain)) {
			PlayerPrefs.SetInt("playerTrain", 0);
			PlayerPrefs.Save();
			ChangeSkinTrain.N = 4;
			ChangeSkinTrain.selectedSkin = 0;
			ChangeSkinTrain.selectedTrain = 0;
			foreach(Image image in logosTrains) {
				Color cur = image.color;
				cur.a = 0.5f;
				image.color = cur;
			}
			Color cur1 = logosTrains[0].color;
			cur1.a = 1f;
			logosTrains[0].color = cur1;
			ChangeSkinTrain.Instance.SetColor(16);
			ChangeSkinTrain.startMenu = true;
			ChangeSkinTrain.Instance.ChangeSkin();
		}
		SelectTrain(currentTrain);
		// Unlike Train2 to Train4, Train1 hides the info controls and schedules ActiveInfoBtn
		// whether or not the train is unlocked, and it leaves Helps as they are.
		InfoTrainButton.SetActive(false);
		InfoScroll.SetActive(false);
		InfoBtn.SetActive(false);
		Invoke("ActiveInfoBtn",1f);
	}

	public void Train2() {
		ScrollAutoTrain.Instance.ChangeScroll(1);
		CancelInvoke("ActiveInfoBtn");
		currentTrain = 1;
		TrainSpawnManager.currentPrefab = currentTrain;
		if (scoresController.checkAccess(currentTrain)) {
			PlayerPrefs.SetInt("playerTrain", 1);
			PlayerPrefs.Save();
			InfoTrainButton.SetActive(false);
			InfoScroll.SetActive(false);
			InfoBtn.SetActive(false);
			Invoke("ActiveInfoBtn",1f);
			ChangeSkinTrain.N = 8;
			ChangeSkinTrain.selectedSkin = 4;
			ChangeSkinTrain.selectedTrain = 1;
			ChangeSkinTrain.Instance.SetColor(16);
			ChangeSkinTrain.startMenu = true;
			ChangeSkinTrain.Instance.ChangeSkin();
			foreach(Image image in logosTrains) {
				Color cur = image.color;
				cur.a = 0.5f;
				image.color = cur;
			}
			Color cur1 = logosTrains[1].color;
			cur1.a = 1f;
			logosTrains[1].color = cur1;
		}
		SelectTrain(currentTrain);
		foreach (GameObject item in Helps) {
			item.SetActive(false);
		}
	}

	public void Train3() {
		CancelInvoke("ActiveInfoBtn");
		currentTrain = 2;
		ScrollAutoTrain.Instance.ChangeScroll(2);
		TrainSpawnManager.currentPrefab = currentTrain;
		if (scoresController.checkAccess(currentTrain)) {
			PlayerPrefs.SetInt("playerTrain", 2);
			PlayerPrefs.Save();
			InfoTrainButton.SetActive(false);
			InfoScroll.SetActive(false);
			InfoBtn.SetActive(false);
			Invoke("ActiveInfoBtn",1f);
			ChangeSkinTrain.N = 12;
			ChangeSkinTrain.selectedSkin = 8;
			ChangeSkinTrain.selectedTrain = 2;
			foreach(Image image in logosTrains) {
				Color cur = image.color;
				cur.a = 0.5f;
				image.color = cur;
			}
			Color cur1 = logosTrains[2].color;
			cur1.a = 1f;
			logosTrains[2].color = cur1;
			ChangeSkinTrain.Instance.SetColor(16);
			ChangeSkinTrain.startMenu = true;
			ChangeSkinTrain.Instance.ChangeSkin();
		}
		SelectTrain(currentTrain);
		foreach (GameObject item in Helps) {
			item.SetActive(false);
		}
	}

	public void Train4() {
		CancelInvoke("ActiveInfoBtn");
		currentTrain = 3;
		ScrollAutoTrain.Instance.ChangeScroll(3);
		TrainSpawnManager.currentPrefab = currentTrain;
		if (scoresController.checkAccess(currentTrain)) {
			PlayerPrefs.SetInt("playerTrain", 3);
			PlayerPrefs.Save();
			InfoTrainButton.SetActive(false);
			InfoScroll.SetActive(false);
			InfoBtn.SetActive(false);
			Invoke("ActiveInfoBtn",1f);
			ChangeSkinTrain.N = 16;
			ChangeSkinTrain.selectedSkin = 12;
			ChangeSkinTrain.selectedTrain = 3;
			foreach(Image image in logosTrains) {
				Color cur = image.color;
				cur.a = 0.5f;
				image.color = cur;
			}
			Color cur1 = logosTrains[3].color;
			cur1.a = 1f;
			logosTrains[3].color = cur1;
			ChangeSkinTrain.Instance.SetColor(16);
			ChangeSkinTrain.startMenu = true;
			ChangeSkinTrain.Instance.ChangeSkin();
		}
		SelectTrain(currentTrain);
		foreach (GameObject item in Helps) {
			item.SetActive(false);
		}
	}
	/// <summary>
	/// Logo scroll for maps, etc
	/// </summary>
	/// <param name="i">The index.</param>
	public void ClickMap(int i) {
		// The scroll moves for any map, but MapSelect and the scene name change only when checkMap
		// allows it. A locked map therefore leaves the earlier choice to be loaded; for i = 2 the
		// scene is game2.
		ScrollAutoTrain.Instance.ChangeScrollMap(i);
		if (scoresController.checkMap(i)) {
			CDebug.Log("i="+i);
			MapSelect = i;
			nameScene = "game"+i;
		}
	}
	/// <summary>
	/// Runs after a delay set by Invoke. It shows the info buttons only if the info scroll is still
	/// closed and the menu is still on train selection, so leaving or opening info during the delay
	/// stops it.
	/// </summary>
	public void ActiveInfoBtn() {
		if (!InfoScroll.activeSelf && StatusMenu == statusMenu.selectTrains) {
			InfoTrainButton.SetActive(true);
			InfoBtn.SetActive(true);
		}
	}

	/// <summary>
	/// Hides the UI root and the level container and plays the cut scene for currentTrain;
	/// CloseInfoScroll shows the same objects again.
	/// </summary>
	public void OpenInfoScroll() {
		LevelContainer.SetActive(false);
		CloseInfo.SetActive(true);
		InfoScroll.SetActive(true);
		InfoBtn.SetActive(false);
		InfoTrainButton.SetActive(false);
		UIRoot.SetActive(false);
		CutSceneScript.SelectTrainCut(currentTrain);
		foreach (GameObject item in Helps) {
			item.SetActive(false);
		}
	}

	public void CloseInfoScroll() {
		LevelContainer.SetActive(true);
		InfoScroll.SetActive(false);
		CloseInfo.SetActive(false);
		UIRoot.SetActive(true);
		InfoBtn.SetActive(true);
		InfoTrainButton.SetActive(true);
	}

	/// <summary>
	/// Switches to map selection and resets the choice to map 0, calling checkMap(0) to refresh the
	/// lock UI. Map 0 costs 0, so it always shows as unlocked here.
	/// </summary>
	public void GoToMapSelect() {
		InfoBtn.SetActive(false);
		NextButton.SetActive(false);
		InfoScroll.SetActive(false);
		InfoTrainButton.SetActive(false);
		CanvasSelectTrains.SetActive(false);
		CanvasSelectMaps.SetActive(true);
		MapsContainer.SetActive(true);
		MapsContainer.GetComponent<TweenAlpha>().enabled = true;
		MapsContainer.GetComponent<TweenAlpha>().PlayForward();
		StatusMenu = statusMenu.selectMap;
		scoresController.checkMap(0);
		MapSelect = 0;
		nameScene = "game0";
		NextBtnMap.SetActive(true);
		foreach (GameObject item in Helps) {
			item.SetActive(false);
		}
	}

	public void SettingsOn() {
		TrainChooseGUI.SetActive(false);
		foreach (GameObject item in Helps) {
			item.SetActive(false);
		}
	}

	/// <summary>
	/// Turns on LevelContainer and every help object, including any that train selection had
	/// hidden.
	/// </summary>
	public void SettingsOff() {
		TrainChooseGUI.SetActive(true);
		LevelContainer.SetActive(true);
		foreach (GameObject item in Helps) {
			item.SetActive(true);
		}
	}

	/// <summary>
	/// Loads the scene set by ClickMap or GoToMapSelect, or the game0 default.
	/// </summary>
	public void GoToLevel() {
		CustomLevelLoader.LoadLevel(nameScene);
	}

	string nameScene;

	public void PlayClick() {
		SoundPlayer.Instance.PlayClick();
	}
}

/*
 * Loads the player's level, money and trip, passenger and ticket totals from PlayerPrefs into the
 * statistics UI. It picks rank images by the saved persImage index and fills the level bar with
 * money divided by the level's target. Awake publishes Instance, fills the UI and fills it again
 * one second later. While the info window is open, FixedUpdate counts the three totals up toward
 * their saved values. A screenshot build type first overwrites the saved values with a fixed
 * profile.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatisticPlayer : MonoBehaviour {
	public static StatisticPlayer Instance;

	[Space(10)]
	[Header("MainUI:")]
	public GameObject Canvas;
	public GameObject Menu;
	public GameObject InfoWindow;
	public GameObject LevelTop;
	public GameObject InfoBtnTrain;

	[Space(10)]
	[Header("Parameters:")]
	public Text NameCurrentRank;
	public Text MainLevel, Passengers, Trips, Tickets;
	public Image[] Pers;
	public Image[] ZvanieStatisticWindow;
	public Image[] ZvanieMain;
	public Image[] Avatar;
	public Image FillLevel;

	private float passN, passCur, tripsN, tripsCur, ticketsN, ticketsCur;
	private float currentMoney, targetMoney;

	[HideInInspector]
	public int curLevel;

	public int zvanie;


	private string nameOfCurrentRank;

	private bool counting = false;

	void Awake() {
		Instance = this;

		UpdateInformation();
		// Refreshes once more one second after Awake, picking up any values saved in the meantime.
		Invoke("More", 1f);
	}

	void More() {
		UpdateInformation();
	}

	void FixedUpdate() {
		if (counting) {
			// Each result is stored back, so every FixedUpdate moves the counters a step; trips
			// and passengers are cut to whole numbers.
			Trips.text = string.Empty + (tripsCur = (int) CountNum(tripsCur, tripsN));
			Passengers.text = string.Empty + (passCur = (int) CountNum(passCur, passN));
			Tickets.text = string.Empty + (ticketsCur = CountNum(ticketsCur, ticketsN));
		}
	}

	#region Window Function
	/// <summary>
	/// Calls between level in "Results" screen. Add modified to save
	/// </summary>
	public void ResultReward() {
		// Adds 15 money, then passes the level to UtilSkill.QuickRes before reading everything
		// again, so the UI shows whatever that call saves.
		Stats.Money += 15;
		UtilSkill.Instance.Game = false;
		UtilSkill.Instance.QuickRes(curLevel);
		UpdateInformation();
	}
	/// <summary>
	/// Open window
	/// </summary>
	public void OpenInfo() {
		SoundPlayer.Instance.PlayClick();
		LevelTop.SetActive(false);

		Canvas.SetActive(true);
		// Counting goes on from the last shown values; they drop back to zero only when
		// UpdateInformation runs.
		counting = true;
		InfoWindow.SetActive(true);
		Menu.SetActive(false);
	}

	public void CloseInfo() {
		SoundPlayer.Instance.PlayClick();
		LevelTop.SetActive(true);
		counting = false;
		Menu.SetActive(true);
		InfoWindow.SetActive(false);
		// The train info button comes back only when the menu is still on train selection.
		if (MenuController.Instance.StatusMenu == MenuController.statusMenu.selectTrains) {
			InfoBtnTrain.SetActive(true);
		}
	}
	#endregion

	private void UpdateInformation() {
		// The screenshot build type forces level 59, 2000 money, a fixed rank and fixed totals,
		// and saves them to PlayerPrefs, so they stay after this session ends.
		if (AMConfigsParser.AMBuildParamsInside.build_type == "screenshot") {
			curLevel = 59;
			Stats.Money = 2000;
			currentMoney = Stats.Money;
			PlayerPrefs.SetInt("lvlP", curLevel);
			PlayerPrefs.Save();
			PlayerPrefs.SetInt("persImage", 3);
			PlayerPrefs.Save();
			PlayerPrefs.SetInt("howNext", 60);
			PlayerPrefs.Save();
			PlayerPrefs.SetInt("tickets", 37);
			PlayerPrefs.SetInt("passengers", 1349);
			PlayerPrefs.SetInt("trips", 721);
			PlayerPrefs.Save();
		} else {
			curLevel = PlayerPrefs.GetInt("lvlP", 0);
			currentMoney = Stats.Money;
		}
		MainLevel.text = string.Empty + (curLevel + 1);
		Trips.text = string.Empty + PlayerPrefs.GetInt("trips", 0);
		Passengers.text = string.Empty + PlayerPrefs.GetInt("passengers", 0);
		Tickets.text = string.Empty + PlayerPrefs.GetInt("tickets", 0);
		ticketsN = PlayerPrefs.GetInt("tickets", 0);
		passN = PlayerPrefs.GetInt("passengers", 0);
		tripsN = PlayerPrefs.GetInt("trips", 0);
		tripsCur = passCur = ticketsCur = 0;
		zvanie = PlayerPrefs.GetInt("persImage", 0);
		// Hides every rank and avatar image, then enables the one at zvanie, so that index must be
		// valid in ZvanieStatisticWindow, ZvanieMain, Avatar and Pers.
		foreach (Image[] images in new[] { ZvanieStatisticWindow, ZvanieMain, Avatar }) {
			foreach (Image image in images) {
				image.enabled = false;
			}
		}
		ZvanieStatisticWindow[zvanie].enabled = true;
		ZvanieMain[zvanie].enabled = true;
		foreach (Image pers in Pers) {
			pers.enabled = false;
		}
		Pers[zvanie].enabled = true;
		Avatar[zvanie].enabled = true;
		// howNext is updated only below level 58; from 58 up the saved value is left as it was.
		if (curLevel < 58) {
			int index = UtilSkill.Instance.HowNextRank(curLevel);
			PlayerPrefs.SetInt("howNext", index);
			PlayerPrefs.Save();
		}
		// Levels from 59 up use the target at entry 59. With 30 money against a target of 60, the
		// bar is half full.
		if (curLevel < 59) {
				targetMoney = UtilSkill.Instance.lvlCur[curLevel];
		} else {
			targetMoney = UtilSkill.Instance.lvlCur[59];
		}
		FillLevel.fillAmount = currentMoney / targetMoney;
	}

	/// <summary>
	/// Moves value toward n by 2 on each call and sets it to n once it is no longer below n. For n
	/// = 6 it gives 2, 4, 6 and then stays at 6; for n = 0 and value 0 it returns 0.
	/// </summary>
	public float CountNum(float value, float n) {
		float k = 2f*n/n;
		if (value < n) {
			value+= k;
			return value;
		} else {
			value = n;
			return value;
		}
	}



	#region Ranks
	/// <summary>
	/// Maps rank index 0 to 3 to a localized name; any other index logs a message and returns an
	/// empty string.
	/// </summary>
	public string GetNameRank(int index) {
		string result = string.Empty;
		switch (index) {
			case 0:
				result = Localizator.GetString("zvanie_3class");
				break;
			case 1:
				result = Localizator.GetString("zvanie_2class");
				break;
			case 2:
				result = Localizator.GetString("zvanie_chief");
				break;
			case 3:
				result = Localizator.GetString("zvanie_superior");
				break;
			default:
				CDebug.Log("С индексами для звания в GetNameRank что-то пошло не так.");
				break;
		}
		return result;
	}
	#endregion

}

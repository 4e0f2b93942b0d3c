/*
 * Manages the menu reward window: opening and closing it swaps which panels are visible, and
 * claiming a reward calls the statistics player, refreshes the rating and scores, then records the
 * claim time for a reward timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardedStat : MonoBehaviour {

	public static RewardedStat Instance;
	
	[Header("Windows:")]
	public GameObject LevelContainer;
	public GameObject WindowReward;
	public GameObject WindowStat;
	public GameObject UIMenu;

	public GameObject Canvas;

	[Header("RewardWindow:")]
	public Text MainLeftLvl;
	public Text MainText;
	public Text CurrentPoint;
	public Text TargetPoint;
	public Image FillGreen;
	public Image[] Pers;

	[Header("InfoWindow:")]
	public Text currentPointInfo;
	public Text targetPointInfo;

	[Header("Localize Text:")]
	public Text LabelMain;
	public Text ButtonText;

	private int curLevel;


	void Start()
	{
		LabelMain.text = "" + Localizator.GetString("getReward2");
		ButtonText.text = "" + Localizator.GetString("watchVideo");

		UpdateRaiting();
	}

	public void OpenWindow()
	{
		SoundPlayer.Instance.PlayClick();
		LevelContainer.SetActive(false);
		Canvas.SetActive(true);
		WindowReward.SetActive(true);
		UIMenu.SetActive(false);
	}

	public void GetReward()
	{
		SoundPlayer.Instance.PlayClick();
		// The claim runs 0.1 s after the click sound starts.
		Invoke("FinishReward", 0.1f);
	}

	public void FinishReward()
	{
		StatisticPlayer.Instance.ResultReward();
		UpdateRaiting();
		MenuScores.Instance.CheckScores();
		// Stores the current local date and time as separate integer keys plus a timerReward flag,
		// and saves them before the timer is activated.
		PlayerPrefs.SetInt("yr", System.DateTime.Now.Year);
        PlayerPrefs.SetInt("mh", System.DateTime.Now.Month);
        PlayerPrefs.SetInt("dy", System.DateTime.Now.Day);
        PlayerPrefs.SetInt("hr", System.DateTime.Now.Hour);
        PlayerPrefs.SetInt("me", System.DateTime.Now.Minute);
        PlayerPrefs.SetInt("sd", System.DateTime.Now.Second);
        PlayerPrefs.SetInt("timerReward", 1);
        PlayerPrefs.Save();

        timerContent.Instance.timerActivate();
	}

	public void Close()
	{
		SoundPlayer.Instance.PlayClick();
		LevelContainer.SetActive(true);
		WindowReward.SetActive(false);
		UIMenu.SetActive(true);
	}

	public void UpdateRaiting()
	{
		curLevel = PlayerPrefs.GetInt("lvlP", 0);

		CurrentPoint.text = "" + Stats.Money;

		// The level index is capped at 59, the last lvlCur entry used: lvlP 3 shows level 4
		// against lvlCur[3], while lvlP 75 shows 60 against lvlCur[59].
		if(curLevel < 59)
		{
			TargetPoint.text = "" + UtilSkill.Instance.lvlCur[curLevel];
			MainText.text = "" + (curLevel + 1);
			FillGreen.fillAmount = Stats.Money / UtilSkill.Instance.lvlCur[curLevel];
			MainLeftLvl.text = "" + (curLevel + 1);
		}
		else
		{
			TargetPoint.text = "" + UtilSkill.Instance.lvlCur[59];
			MainText.text = "" + 60;
			FillGreen.fillAmount = Stats.Money / UtilSkill.Instance.lvlCur[59];
			MainLeftLvl.text = "" + 60;
		}

		// Hides every character image and shows only the one at the saved persImage index, then
		// copies the point texts into the info window.
		foreach(Image image in Pers)
		{
			image.enabled = false;
		}

		Pers[PlayerPrefs.GetInt("persImage", 0)].enabled = true;
		currentPointInfo.text = CurrentPoint.text;
		targetPointInfo.text = TargetPoint.text;
	}
}

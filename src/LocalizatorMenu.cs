/*
 * In Start, fills the menu labels with localized text from Localizator. It then shows the player's
 * rank name and the level needed for the next rank, using StatisticPlayer and UtilSkill. Both
 * StatisticPlayer.Instance and UtilSkill.Instance must already exist when Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizatorMenu : MonoBehaviour
{
    public Text Passangers;
    public Text Fines;
    public Text Trips;

    public Text YourRank;
    public Text Level;

    public Text AboutTrain;

    public Text NameTrain;
    public Text LaunchDate;
    public Text PowerOutput;
    public Text MaxSpeed;
    public Text Weight;

    public Text RewardInfo;
    public Text RewardButton;
	
	public Text ExpText;
	
	public UILabel Lock;
	
	public Text NewRank;

	public Text Zvanie;
	
    private int curLvl;

	// Use this for initialization
	void Start ()
    {
        ExpText.text = "" + Localizator.GetString("exp");
		Lock.text = "" + Localizator.GetString("lock");
		
        Passangers.text = "" + Localizator.GetString("Passangers");
        Fines.text = "" + Localizator.GetString("Tickets");
        Trips.text = "" + Localizator.GetString("trips");
        YourRank.text = "" + Localizator.GetString("yourRank");
        Level.text = "" + Localizator.GetString("Level");
        AboutTrain.text = "" + Localizator.GetString("info");
        NameTrain.text = "" + Localizator.GetString("modelTrain");
        LaunchDate.text = "" + Localizator.GetString("launchDate");
        PowerOutput.text = "" + Localizator.GetString("output");
        MaxSpeed.text = "" + Localizator.GetString("max_speed");
        Weight.text = "" + Localizator.GetString("passangerCapacity");
        // An exclamation mark is appended after the translated reward text.
        RewardInfo.text = "" + Localizator.GetString("getReward") + "!";
        RewardButton.text = "" + Localizator.GetString("watchVideo");

        curLvl = StatisticPlayer.Instance.curLevel;
        // HowNextRank takes the current level, and its result is appended straight after the
        // "levelUp" text.
        int nextLvl = UtilSkill.Instance.HowNextRank(curLvl);
        NewRank.text = "" + Localizator.GetString("levelUp") + nextLvl;
        // GetNameRank turns the rank index stored in StatisticPlayer into a display name.
        int curZvanie = StatisticPlayer.Instance.zvanie;
        Zvanie.text = "" + StatisticPlayer.Instance.GetNameRank(curZvanie);
	}
}

/*
 * Decides what the player has unlocked by comparing a score, the saved player level plus one,
 * against fixed train and map prices, and shows play or lock controls to match. MenuController
 * calls checkAccess when a train is picked and checkMap when a map is picked; both return whether
 * access was granted. CheckScores runs at start to hide the price badges for prices already
 * reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuScores : MonoBehaviour {
	public static MenuScores Instance;
	[Header("Trains", order = 1)]
	public Text[] PricesText = new Text[3];
	public UILabel BlockText;
	public GameObject[] PricesLogos = new GameObject[3];
	public GameObject PlayButtonTrain;
	public GameObject LockButtonTrain;
	public GameObject PlayMapButton;
	public GameObject LockPlayButton;

	public GameObject LockMaps;

	public GameObject LockImage;

	public GameObject InfoButton;
	public Text ScoresText;

	[Header("Maps", order = 1)]
	public GameObject[] logosPaidMaps = new GameObject[3];
	public GameObject[] logosMap = new GameObject[4];
	public GameObject[] enabledLogoMap;
	public TweenAlpha[] tweenMap = new TweenAlpha[4];

	/// <summary>
	/// Prices by index; index 0 costs 0, so it is always open. With curLevel 14 the score is 15:
	/// index 1 opens, while index 2 at 40 stays locked.
	/// </summary>
	private int[] pricesTrain = {0, 15, 40, 60};
	private int[] pricesMaps = {0, 15, 40, 60};
	private int scores;

	void Awake() {
		Instance = this;		
	}

	void Start () {
		CheckScores();
	}

	public void CheckScores() {
		scores = StatisticPlayer.Instance.curLevel+1;
		ScoresText.text = string.Empty+scores;
		// Badge arrays sit one index below the prices: PricesLogos[0] and logosPaidMaps[0] go with
		// the price of 15.
		if (scores >= 15) {
			PricesLogos[0].SetActive(false);
			logosPaidMaps[0].SetActive(false);
		}
		if (scores >= 40) {
			PricesLogos[1].SetActive(false);
			logosPaidMaps[1].SetActive(false);
		}
		if (scores >=  60) {
			PricesLogos[2].SetActive(false);
			logosPaidMaps[2].SetActive(false);
		}
	}
	/// <summary>
	/// Checks the access for current Train.
	/// </summary>
	/// <param name="numTrain">Trains.</param>
	public bool checkAccess(int numTrain) {
		// Reads the level again on each call, which also refreshes the stored scores that checkMap
		// uses.
		scores = StatisticPlayer.Instance.curLevel+1;
		ScoresText.text = string.Empty+scores;
		if (scores >= pricesTrain[numTrain]) {
			PlayButtonTrain.SetActive(true);
			LockButtonTrain.SetActive(false);
			LockImage.SetActive(false);
			InfoButton.SetActive(true);
			InfoTrainsData.Instance.SetInfo(numTrain);
			return true;
		} else {
			PlayButtonTrain.SetActive(false);
			LockButtonTrain.SetActive(true);
			LockImage.SetActive(true);
			InfoButton.SetActive(false);
			BlockText.text = string.Format(Localizator.GetString("block"), pricesMaps[numTrain]);
			return false;
		}
	}
	/// <summary>
	/// Checks the access for current Map.
	/// </summary>
	/// <param name="numMap">Map number.</param>
	public bool checkMap(int numMap) {
		// Uses the scores stored by the last CheckScores or checkAccess call and does not read the
		// level again.
		if (scores >= pricesMaps[numMap]) {
			PlayMapButton.SetActive(true);
			LockMaps.SetActive(false);
			foreach(GameObject go in logosMap) {
				go.SetActive(false);
			}
			logosMap[numMap].SetActive(true);
			tweenMap[numMap].ResetToBeginning();
			tweenMap[numMap].PlayForward();
			foreach (GameObject go in enabledLogoMap) {
				go.SetActive(false);
			}
			enabledLogoMap[numMap].SetActive(true);
			LockImage.SetActive(false);
			return true;
		} else {
			// The localized block text is filled in with the price the map needs.
			BlockText.text = string.Format(Localizator.GetString("block"), pricesMaps[numMap]);
			PlayMapButton.SetActive(false);
			LockMaps.SetActive(true);
			LockImage.SetActive(true);

			return false;
		}
	}

	public void disableLock() {
		LockImage.SetActive(false);
	}
}

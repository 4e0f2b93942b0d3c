/*
 * Drives a screen-based menu (start, garage, map) with keyboard shortcuts. Only one train preview
 * and one map preview are shown at a time, and play or buy appears for the current choice. The
 * choices live in currentTrain and currentLevel and are mirrored to depo. UpdatePlayBuy runs every
 * frame, so a purchase shows up without an explicit refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewMainMenu : MonoBehaviour 
{
	public GameObject startScreen;
	public GameObject garageScreen;
	public GameObject mapScreen;
	public GameObject[] trains;
	public GameObject[] maps;
	public DepoController depo;
	public GameObject play;
	public GameObject buy;
	public Text buyText;
	public int currentTrain;
	public int currentLevel;
	public bool freeVersion;
	public void EnableScreen(GameObject screen)
	{
		startScreen.SetActive(false);
		garageScreen.SetActive(false);
		mapScreen.SetActive(false);
		
		screen.SetActive(true);
	}

	public void EnableTrain(int num)
	{
		currentTrain = num;
		for (int i = 0; i < trains.Length; i++)
		{
			trains[i].SetActive(i == num);
		}
		depo.ChooseTrain(num);
	}

	public void EnableMap(int num)
	{
		currentLevel = num;

		for (int i = 0; i < maps.Length; i++)
		{
			maps[i].SetActive(i == num);
		}
		depo.ChooseLevel(num);
	}

	/// <summary>
	/// depo is looked up here, replacing any inspector value, before EnableTrain and EnableMap use
	/// it.
	/// </summary>
	void Start()
	{
		depo = GameObject.FindObjectOfType<DepoController>();
		EnableScreen(startScreen);
		EnableTrain(0);
		EnableMap(0);
		
		// When this is true, OnStartGame skips the garage and goes straight to the game scene.
		freeVersion = AMConfigsParser.AMBuildParamsInside.platform == "mac" && AMConfigsParser.AMBuildParamsInside.payment == "free";
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Return) && startScreen.activeSelf)
		{
			EnableScreen(garageScreen);
		}
		// Escape steps back one screen, or quits the application from the start screen.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (startScreen.activeSelf)
			{
				Application.Quit();
			}
			else if (garageScreen.activeSelf)
			{
				EnableScreen(startScreen);
			}
			else if (mapScreen.activeSelf)
			{
				EnableScreen(garageScreen);
			}
		}
		
		UpdatePlayBuy();
	}
	
	/// <summary>
	/// The three checks are separate ifs. EnableScreen leaves exactly one of the three screens
	/// active, so only one branch applies.
	/// </summary>
	private void UpdatePlayBuy()
	{
		if (startScreen.activeSelf)
		{
			play.SetActive(false);
			buy.SetActive(false);
		}

		if (garageScreen.activeSelf)
		{
			if (Stats.IsTrainAvailable(currentTrain))
			{
				play.SetActive(true);
				buy.SetActive(false);
			}
			else
			{
				buyText.text = depo.trainPrices[currentTrain].ToString();
				buy.SetActive(true);
				play.SetActive(false);
			}
		}
		
		if (mapScreen.activeSelf)
		{
			if (Stats.IsLevelAvailable(currentLevel))
			{
				play.SetActive(true);
				buy.SetActive(false);
			}
			else
			{
				buyText.text = depo.levelPrices[currentLevel].ToString();
				buy.SetActive(true);
				play.SetActive(false);
			}
		}
	}

	public void Buy()
	{
		if (garageScreen.activeSelf)
		{
			depo.BuyTrain(currentTrain);
		}
		else if (mapScreen.activeSelf)
		{
			depo.BuyLevel(currentLevel);
		}
	}

	public void Play()
	{
		if (garageScreen.activeSelf)
		{
			depo.ChooseTrain(currentTrain);
			EnableScreen(mapScreen);
		}
		else if (mapScreen.activeSelf)
		{
			depo.ChooseLevel(currentLevel);
			CustomLevelLoader.LoadLevel("game");
		}
	}

	/// <summary>
	/// On the first run or in the free build, the menus are skipped and the game loads with spawner
	/// -1.
	/// </summary>
	public void OnStartGame()
	{
		SoundPlayer.Instance.PlayClick();
		if(Tutorial.isFirstTime || freeVersion)
		{
			Tutorial.isFirstTime = false;
			TrainSpawnManager.currentSpawner = -1;
			CustomLevelLoader.LoadLevel("game");
		}
		else
		{
			EnableScreen(garageScreen);
		}
	}
}

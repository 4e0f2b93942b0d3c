/*
 * Drives a four-mode menu (start screen, garage, map, loading) in which the player picks a train
 * and a level and buys either one if it is not yet available. The mode field holds the menu state.
 * ChangeMode shows the matching widget and refreshes the play/buy buttons, which read depo's
 * current train or level. Start finds the DepoController before anything else, because every later
 * call goes through depo.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour 
{
	public enum MenuMode
	{
		StartScreen,
		Garage,
		Map,
		Loading
	}
	public MenuMode mode = MenuMode.StartScreen;

	public UILabel buyLabel;
	public UIWidget buyButton;
	public UIWidget playButton;
	public UIWidget loading;
	public UIWidget garage;
	public UIWidget map;
	public UIWidget startScreen;

	public UIButton[] garageButtons;
	public UIButton[] mapButtons;

	[HideInInspector]
	public DepoController depo;
	
	// Use this for initialization
	void Start () 
	{
		depo = GameObject.FindObjectOfType<DepoController>();
		ChangeMode(MenuMode.StartScreen);
		ChooseTrain0();
		ChooseLevel0();
		UpdatePlayBuyButton();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	/// <summary>
	/// The loading object is re-activated right after the toggle, and in other modes it is hidden
	/// with alpha 0, so it stays active in every mode.
	/// </summary>
	void ChangeMode(MenuMode newMode)
	{
		mode = newMode;
		garage.gameObject.SetActive(mode == MenuMode.Garage);
		map.gameObject.SetActive(mode == MenuMode.Map);
		startScreen.gameObject.SetActive(mode == MenuMode.StartScreen);
		loading.gameObject.SetActive(mode == MenuMode.Loading);

		loading.gameObject.SetActive(true);
		loading.alpha = mode == MenuMode.Loading ? 1 : 0;

		UpdatePlayBuyButton();
	}

	/// <summary>
	/// Play and buy are shown one at a time. In garage or map mode, an unavailable item shows its
	/// price from depo's price array, indexed by the current number. Every other mode hides both
	/// buttons.
	/// </summary>
	void UpdatePlayBuyButton()
	{
		if (mode == MenuMode.Garage)
		{
			if (Stats.IsTrainAvailable(depo.currentTrainNum))
			{
				playButton.gameObject.SetActive(true);
				buyButton.gameObject.SetActive(false);
			}
			else
			{
				playButton.gameObject.SetActive(false);
				buyButton.gameObject.SetActive(true);
				buyLabel.text = depo.trainPrices[depo.currentTrainNum].ToString();
			}
		}
		else if (mode == MenuMode.Map)
		{
			if (Stats.IsLevelAvailable(depo.currentLevelNum))
			{
				playButton.gameObject.SetActive(true);
				buyButton.gameObject.SetActive(false);
			}
			else
			{
				playButton.gameObject.SetActive(false);
				buyButton.gameObject.SetActive(true);
				buyLabel.text = depo.levelPrices[depo.currentLevelNum].ToString();
			}
		}
		else
		{
			buyButton.gameObject.SetActive(false);
			playButton.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Moves one step forward. The start screen goes to the garage, or on the first run loads the
	/// game scene with spawner -1. The garage goes to the map, and the map loads the game scene.
	/// </summary>
	public void PlayButton()
	{
		SoundPlayer.Instance.PlayClick();
		
		if (mode == MenuMode.StartScreen)
		{
			if (Tutorial.isFirstTime)
			{
				Tutorial.isFirstTime = false;
				TrainSpawnManager.currentSpawner = -1;
				ChangeMode(MenuMode.Loading);
				CustomLevelLoader.LoadLevel("game");
			}
			else
			{
				ChangeMode(MenuMode.Garage);
			}
		}
		else if (mode == MenuMode.Garage)
		{
			ChangeMode(MenuMode.Map);
		}
		else if (mode == MenuMode.Map)
		{
			ChangeMode(MenuMode.Loading);
			CustomLevelLoader.LoadLevel("game");
		}
	}

	public void BackButton()
	{
		SoundPlayer.Instance.PlayClick();
		
		if (mode == MenuMode.Garage)
		{
			ChangeMode(MenuMode.StartScreen);
		}
		else if (mode == MenuMode.Map)
		{
			ChangeMode(MenuMode.Garage);	
		}
	}

	/// <summary>
	/// The buttons are refreshed after the purchase, so a successful buy swaps the buy button for
	/// play.
	/// </summary>
	public void BuyButton()
	{
		SoundPlayer.Instance.PlayClick();
		
		if (mode == MenuMode.Garage)
		{
			depo.BuyTrain(depo.currentTrainNum);
		}
		else if (mode == MenuMode.Map)
		{
			depo.BuyLevel(depo.currentLevelNum);
		}
		UpdatePlayBuyButton();
	}

	/// <summary>
	/// Resets every garage button's default alpha to 1, then sets the chosen one to 0.5; i must be
	/// a valid index into garageButtons.
	/// </summary>
	void SelectTrain(int i)
	{
		SoundPlayer.Instance.PlayClick();
		
		foreach (UIButton button in garageButtons)
		{
			button.defaultColor = new Color(button.defaultColor.r, button.defaultColor.g, button.defaultColor.b, 1);
		}
		garageButtons[i].defaultColor = new Color(garageButtons[i].defaultColor.r, garageButtons[i].defaultColor.g, garageButtons[i].defaultColor.b, 0.5f);
	}

	void SelectLevel(int i)
	{
		SoundPlayer.Instance.PlayClick();
		
		foreach (UIButton button in mapButtons)
		{
			button.defaultColor = new Color(button.defaultColor.r, button.defaultColor.g, button.defaultColor.b, 1);
		}
		mapButtons[i].defaultColor = new Color(mapButtons[i].defaultColor.r, mapButtons[i].defaultColor.g, mapButtons[i].defaultColor.b, 0.5f);
	}

	/// <summary>
	/// Each ChooseTrainN and ChooseLevelN wrapper passes a fixed index: it selects in depo,
	/// refreshes the buttons, then highlights the choice.
	/// </summary>
	public void ChooseTrain0()
	{
		depo.ChooseTrain(0);
		UpdatePlayBuyButton();
		SelectTrain(0);
	}

	public void ChooseTrain1()
	{
		depo.ChooseTrain(1);
		UpdatePlayBuyButton();
		SelectTrain(1);
	}

	public void ChooseTrain2()
	{
		depo.ChooseTrain(2);
		UpdatePlayBuyButton();
		SelectTrain(2);
	}

	public void ChooseLevel0()
	{
		depo.ChooseLevel(0);	
		UpdatePlayBuyButton();
		SelectLevel(0);
	}

	public void ChooseLevel1()
	{
		depo.ChooseLevel(1);	
		UpdatePlayBuyButton();
		SelectLevel(1);
	}

	public void ChooseLevel2()
	{
		depo.ChooseLevel(2);	
		UpdatePlayBuyButton();
		SelectLevel(2);
	}
}

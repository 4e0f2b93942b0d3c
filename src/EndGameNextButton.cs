/*
 * Decides at the end of a round whether to show the next map's button or the locked one, and moves
 * the player on to the next map scene. Start publishes the component through Instance and runs
 * UpdateInfo. Half a second later OnResume re-shows the custom canvas and slider images.
 * UpdateInfo reads the saved player level and the current spawner index, then schedules Perevod to
 * fill in the locked-button text two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndGameNextButton : MonoBehaviour 
{
	public static EndGameNextButton Instance;
	public GameObject NextButton;
	public GameObject LockedButton;
	public GameObject CanvasCustom;
	public GameObject CanvasSpeed;
	public Image[] slidersIm;
	public LocalizedUILabel unlockNext;
	int levelPlayer;
	int numMap;
	bool accessBtn;
	int howNext;
	void Start () 
	{
		Instance = this;
		accessBtn = true;
		UpdateInfo();
		Invoke("OnResume", 0.5f);
	}

	public void UpdateInfo()
	{
		levelPlayer = PlayerPrefs.GetInt("lvlP", 0);
		CDebug.Log(levelPlayer);
		
		numMap = TrainSpawnManager.currentSpawner;
		CDebug.Log(numMap);

		howNext = PlayerPrefs.GetInt("howNext", 15);
		
		// Each map has its own level threshold, so a saved level of 20 unlocks next on map 0 but
		// not on map 1; map 3 never shows a next button.
		switch (numMap)
		{
			case 0:
				if (levelPlayer >= 14)
				{
					NextButton.SetActive(true);
				}
				else
				{
					NextButton.SetActive(false);
					LockedButton.SetActive(true);
				}
				break;
			
			case 1:
				if (levelPlayer >= 39)
				{
					NextButton.SetActive(true);
				}
				else
				{
					NextButton.SetActive(false);
					LockedButton.SetActive(true);
				}
				break;
			
			case 2:
				if (levelPlayer >= 59)
				{
					NextButton.SetActive(true);
				} 
				else
				{
					NextButton.SetActive(false);
					LockedButton.SetActive(true);
				}
				break;
			
			case 3:
				NextButton.SetActive(false);
				break;
		}

		Invoke("Perevod", 2f);
	}

	private void Perevod()
	{
		unlockNext.text = "" + string.Format(Localizator.GetString("block"), howNext);
	}
	
	public void NextLevel()
	{
		// accessBtn is set true only in Start, so a second press cannot start a second load from
		// the same scene instance.
		if (numMap < 3 && accessBtn)
		{
			accessBtn = false;
			numMap += 1;
			Debug.Log("numMAP="+numMap);
			PlayerPrefs.SetInt("playerMap", numMap);
			PlayerPrefs.Save();
			CustomLevelLoader.LoadLevel("game"+numMap);
		}
	}

	/// <summary>
	/// Hides the custom canvas and every slider image; OnResume undoes both.
	/// </summary>
	public void OnPause()
	{
		foreach (var sl in slidersIm)
		{
			sl.enabled = false;
		}
		
		CanvasCustom.SetActive(false);
	}

	public void OnResume()
	{
		CanvasCustom.SetActive(true);

		foreach (var sl in slidersIm)
		{
			sl.enabled = true;
		}
	}

	void OnApplicationFocus()
	{
		foreach (var sl in slidersIm)
		{
			sl.enabled = false;
		}
	}
}

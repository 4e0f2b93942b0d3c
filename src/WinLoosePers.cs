/*
 * Drives the character and rank display on the win screen: ChangePers maps a character index onto
 * one of two texture slots, and OpenLvlUp shows a level-up window once per new rank, fading it out
 * after 5 s or on request.
 */
using UnityEngine;

public class WinLoosePers : MonoBehaviour {

	public static WinLoosePers Instance;

	public GameObject LvlUpWindow;
	public GameObject[] PersObj;
	public UITexture[] PersTexture;
	public UITexture[] RankTexture;
	public Texture[] PersImage;
	public LocalizedUILabel[] RankText;
	public LocalizedUILabel[] NextRank;

	void Awake()
	{
		Instance = this;
	}

	public void ChangePers(int numActive)
	{
		// Indices 0 and 1 share slot 0, and 2 and 3 share slot 1, differing only in the image; any
		// other value only logs.
		switch(numActive)
		{
			case 0:
				SortActivate(0);
				PersTexture[0].mainTexture = PersImage[0];
				break;
			case 1:
				SortActivate(0);
				PersTexture[0].mainTexture = PersImage[1];
				break;
			case 2:
				SortActivate(1);
				PersTexture[1].mainTexture = PersImage[2];
				break;
			case 3:
				SortActivate(1);
				PersTexture[1].mainTexture = PersImage[3];
				break;
			default:
				CDebug.Log("Неверный индекс пришел в метод ChangePers. Проверь индексы записи в UtillSkill.");
				break;
		}
	}

	public void SortActivate(int i)
	{
		foreach(UITexture tex in PersTexture)
		{
			tex.enabled = false;
		}
		
		PersTexture[i].enabled = true;

		foreach(UITexture rank in RankTexture)
		{
			rank.enabled = false;
		}
	}

	public void OpenLvlUp()
	{
		int pers = PlayerPrefs.GetInt("persImage", 0);
		int LastPersImage = PlayerPrefs.GetInt("persLvlUp", 0);
		// Shown only on a win, with a non-zero rank that differs from the last one recorded; for
		// example, persImage 2 after persLvlUp 1 stores 2 and enables index 2, and later calls do
		// nothing.
		if(pers > 0 && LastPersImage != pers && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Win)
		{
			PlayerPrefs.SetInt("persLvlUp", pers);
			PlayerPrefs.Save();
			RankTexture[pers].enabled = true;
			RankText[pers].enabled = true;
			NextRank[pers].enabled = true;
			LvlUpWindow.SetActive(true);
			Invoke("CloseWindow", 5f);
		}
	}

	public void CloseWindow()
	{
		// Cancelling the timer prevents a second close after a manual one; the fade starts from
		// the current alpha.
		CancelInvoke("CloseWindow");
		LvlUpWindow.GetComponent<TweenAlpha>().from = LvlUpWindow.GetComponent<TweenAlpha>().value;
		LvlUpWindow.GetComponent<TweenAlpha>().to = 0f;
		LvlUpWindow.GetComponent<TweenAlpha>().ResetToBeginning();
		LvlUpWindow.GetComponent<TweenAlpha>().PlayForward();
	}
}

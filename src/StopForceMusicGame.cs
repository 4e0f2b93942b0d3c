/*
 * In-game counterpart that switches both music objects off on an interstitial impression and on
 * every frame while paused, then back on once the menu state is Normal.
 */
using UnityEngine;

public class StopForceMusicGame : MonoBehaviour {

	GameObject cacheMusic;
	GameObject cacheSounds;

	void Awake () 
	{
		cacheMusic = MusicPlayer.Instance.gameObject;
		cacheSounds = MenuMusic.Instance.gameObject;
		AMEvents.Ad.Interstitial.Impression += OnBannerSoundsGame;
	}

	void OnDestroy()
	{
		AMEvents.Ad.Interstitial.Impression -= OnBannerSoundsGame;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Restores only when both objects are inactive; if just one was switched off elsewhere, it
		// stays off.
		if(!cacheMusic.activeSelf && !cacheSounds.activeSelf && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal)
		{
			cacheMusic.SetActive(true);
			cacheSounds.SetActive(true);
		}
		if(NGameMenu.Instance.State == NGameMenu.NGameMenuState.Pause)
		{
			OnBannerSoundsGame();
		}
	}

	void OnBannerSoundsGame()
	{
		cacheMusic.SetActive(false);
		cacheSounds.SetActive(false);
	}
}

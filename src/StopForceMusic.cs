/*
 * Menu-side music control: Start reactivates both persistent audio objects, an interstitial
 * impression switches the music object off, and the next left mouse press switches it back on and
 * restarts its AudioSource.
 */
using UnityEngine;

public class StopForceMusic : MonoBehaviour {

	GameObject cacheMusicPlayer;
	GameObject cacheSoundsPlayer;

	void Awake()
	{
		AMEvents.Ad.Interstitial.Impression += OnBannerSounds;
	}

	/// <summary>
	/// Unsubscribing stops the static event from calling into a destroyed component.
	/// </summary>
	void OnDestroy()
	{
		AMEvents.Ad.Interstitial.Impression -= OnBannerSounds;
	}

	// Use this for initialization
	void Start () {
		cacheMusicPlayer = MusicPlayer.Instance.gameObject;
		cacheSoundsPlayer = MenuMusic.Instance.gameObject;
        if(!cacheMusicPlayer.activeSelf)
        {
            cacheMusicPlayer.SetActive(true);
        }
        if(!cacheSoundsPlayer.activeSelf)
        {
            cacheSoundsPlayer.SetActive(true);
        }
	}

	void OnBannerSounds()
	{
		cacheMusicPlayer.SetActive(false);
	}

	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			if(!cacheMusicPlayer.activeSelf)
			{
				cacheMusicPlayer.SetActive(true);
				cacheMusicPlayer.GetComponentInChildren<AudioSource>().Play();
			}
		}
	}
}

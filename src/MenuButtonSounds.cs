/*
 * Shows either the enabled or the disabled sound button 0.3 s after start, following
 * UserSettings.SoundEnabled.
 */
using UnityEngine;

public class MenuButtonSounds : MonoBehaviour {

	public GameObject DisableBtn;
	public GameObject EnableBtn;

	// Use this for initialization
	void Start () {
		Invoke("On", 0.3f);
	}

	void On()
	{
		if(UserSettings.SoundEnabled)
		{
			EnableBtn.SetActive(true);
		}
		else
		{
			DisableBtn.SetActive(true);
		}
	}
}

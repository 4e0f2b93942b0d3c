/*
 * One slider sets both music and sound volume; it starts from the stored music volume.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewSoundMusicBar : MonoBehaviour {

	Slider bar;
	float prevValue = 0.5f;

	void Awake()
	{
		bar = GetComponent<Slider>();
	}

	void Start () 
	{
		bar.value = UserSettings.MusicVolume;
	}
	
	void Update () 
	{
	
	}

	public void OnValueChange()
	{
		Debug.Log(bar.value);
		UserSettings.SetMusicVolume(bar.value);
		UserSettings.SetSoundVolume(bar.value);
	}
}

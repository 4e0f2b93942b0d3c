/*
 * Loads the stored music and sound volumes into two sliders and writes slider changes back. Each
 * channel stays enabled only while its volume is above zero.
 */
using UnityEngine;

public class GameSettingPanel : MonoBehaviour 
{
	public UISlider Music;
	public UISlider Sound;
	
	float prevValueMus;
	float prevValueSound;

	void Start () 
	{
		Music.value = UserSettings.MusicVolume;
		Sound.value = UserSettings.SoundVolume;
		
		prevValueMus = Music.value;
		prevValueSound = Sound.value;
		
		Music.ForceUpdate();
		Sound.ForceUpdate();
	}
	
	void Update () 
	{	
	}
	
	/// <summary>
	/// A value of exactly 0 disables sound, and any positive value re-enables it.
	/// </summary>
	public void SetSoundVolume()
	{	
		UserSettings.SetSoundVolume(Sound.value);
		if (Sound.value > 0)
		{
			UserSettings.SetSoundEnabled(true);
		}
		else
		{
			UserSettings.SetSoundEnabled(false);
		}
	}
	
	public void SetMusicVolume()
	{
		UserSettings.SetMusicVolume(Music.value);
		if (Music.value > 0)
		{
			UserSettings.SetMusicEnabled(true);
		}
		else
		{
			UserSettings.SetMusicEnabled(false);
		}
	}
	
	public void SoundButtonClick()
	{
	}
	
	public void MusicButtonClick()
	{
	}
}

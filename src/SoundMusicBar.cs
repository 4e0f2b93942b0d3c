/*
 * Ties one progress bar to both music and sound volume. Moving the bar writes its value to both
 * settings, and Update copies it to additionalBar every frame. Start loads the bar from the music
 * volume and subscribes to the two enable events, and OnDestroy unsubscribes them. Disabling
 * either channel saves the bar value in prevValue and zeroes that volume. Re-enabling restores the
 * saved value, but only when the bar sits at zero.
 */
using UnityEngine;

public class SoundMusicBar : MonoBehaviour {
	public UIProgressBar additionalBar;
	UIProgressBar bar;
	/// <summary>
	/// Starts at 0.5, so re-enabling before any disable has saved a value restores half volume.
	/// </summary>
	private float prevValue=0.5f;

	void Start() {
		bar = GetComponent<UIProgressBar>();
		bar.foregroundWidget.enabled = true;
		bar.foregroundWidget.ResetAndUpdateAnchors();
		bar.value = UserSettings.MusicVolume;
		// Registers the handler only when the list is empty, so a delegate already wired to the
		// bar does not get a second one beside it.
		if(bar.onChange.Count==0)
			bar.onChange.Add(new EventDelegate(this, "OnValueChange" ));
		UserSettings.MusicChanged += HandleMusicChanged;
		UserSettings.SoundChanged += HandleSoundChanged;
	}

	void OnDestroy() {
		UserSettings.MusicChanged -= HandleMusicChanged;
		UserSettings.SoundChanged -= HandleSoundChanged;
	}
	
	void HandleMusicChanged ()
	{
		if(UserSettings.MusicEnabled)
		{
			if(bar.value==0){
				UserSettings.SetMusicVolume(prevValue);
				bar.value = UserSettings.MusicVolume;
			}
		}
		else
		{
			if(bar.value>0)
			{
				prevValue=bar.value;
				UserSettings.SetMusicVolume(0);
				bar.value = UserSettings.MusicVolume;
			}
		}
	}

	void HandleSoundChanged ()
	{
		if(UserSettings.SoundEnabled)
		{
			if(bar.value==0){
				UserSettings.SetSoundVolume(prevValue);
				bar.value = UserSettings.SoundVolume;
			}
		}
		else
		{
			if(bar.value>0)
			{
				prevValue=bar.value;
				UserSettings.SetSoundVolume(0);
				bar.value = UserSettings.SoundVolume;
			}
		}
	}
	
	void Update () {
		bar.ForceUpdate();
		additionalBar.value = bar.value;
	}
	
	/// <summary>
	/// Both volumes always follow the single bar, so they cannot be set to different values from
	/// here.
	/// </summary>
	public void OnValueChange () {
			UserSettings.SetMusicVolume(bar.value);
		UserSettings.SetSoundVolume(bar.value);
	}

}

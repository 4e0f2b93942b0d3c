using UnityEngine;

/// <summary>
/// One music player for the whole game, kept across scenes; a second one destroys itself. The volume
/// follows the setting only when the setting changes, so MusicPlayerFix can hold its own volume.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MusicPlayer : MonoBehaviour {
	public static MusicPlayer Instance;

	AudioSource source;
	float volume;

	void Awake () {
		source = GetComponent<AudioSource>();
		if (Instance) {
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
		volume = UserSettings.MusicVolume;
		source.volume = volume;
		source.mute = !UserSettings.MusicEnabled;
		source.loop = true;
		source.Play();
	}

	void Update () {
		if (volume != UserSettings.MusicVolume) {
			volume = UserSettings.MusicVolume;
			source.volume = volume;
		}
		source.mute = !UserSettings.MusicEnabled;
	}
}

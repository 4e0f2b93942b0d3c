/*
 * Plays named clips as one-shots on the shared AudioSource, scaled by the sound volume setting;
 * nothing plays with sound off.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundPlayer : MonoBehaviour {
	public static SoundPlayer Instance;

	public AudioClip[] clips;

	AudioSource source;

	void Awake () {
		Instance = this;
		source = GetComponent<AudioSource>();
	}

	public void Play (string name, float volume) {
		if (!UserSettings.SoundEnabled)
			return;
		// An unknown name plays nothing.
		foreach (AudioClip clip in clips) {
			if (clip.name == name) {
				source.PlayOneShot(clip, volume * UserSettings.SoundVolume);
				return;
			}
		}
	}

	public void PlayClick () {
		Play("click", 1f);
	}
}

/*
 * Keeps the sound and music settings in PlayerPrefs, defaulting to full volume and enabled when
 * unset; each setter saves at once, and all but SetMusicVolume then raise a change event.
 */
using System;
using UnityEngine;

public static class UserSettings {
	public static event Action SoundVolumeChanged;
	public static event Action SoundChanged;
	public static event Action MusicChanged;

	public static float SoundVolume {
		get { return PlayerPrefs.GetFloat("SoundVolume", 1f); }
	}

	public static float MusicVolume {
		get { return PlayerPrefs.GetFloat("MusicVolume", 1f); }
	}

	/// <summary>
	/// Stored as 1 or 0; any other stored int reads as disabled.
	/// </summary>
	public static bool SoundEnabled {
		get { return PlayerPrefs.GetInt("SoundEnabled", 1) == 1; }
	}

	public static bool MusicEnabled {
		get { return PlayerPrefs.GetInt("MusicEnabled", 1) == 1; }
	}

	public static void SetSoundVolume (float volume) {
		PlayerPrefs.SetFloat("SoundVolume", volume);
		PlayerPrefs.Save();
		if (SoundVolumeChanged != null)
			SoundVolumeChanged();
	}

	/// <summary>
	/// Raises no event; MusicPlayer picks up the new volume by polling it each frame.
	/// </summary>
	public static void SetMusicVolume (float volume) {
		PlayerPrefs.SetFloat("MusicVolume", volume);
		PlayerPrefs.Save();
	}

	public static void SetSoundEnabled (bool enabled) {
		PlayerPrefs.SetInt("SoundEnabled", enabled ? 1 : 0);
		PlayerPrefs.Save();
		if (SoundChanged != null)
			SoundChanged();
	}

	public static void SetMusicEnabled (bool enabled) {
		PlayerPrefs.SetInt("MusicEnabled", enabled ? 1 : 0);
		PlayerPrefs.Save();
		if (MusicChanged != null)
			MusicChanged();
	}
}

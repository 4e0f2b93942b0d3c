/*
 * Thin wrappers over PlayerPrefs; SetString also saves at once, so each write persists
 * immediately.
 */
using UnityEngine;

public static class PlayerPrefsHelper {
	public static bool HasKey (string key) {
		return PlayerPrefs.HasKey(key);
	}

	public static string GetString (string key, string defaultValue) {
		return PlayerPrefs.GetString(key, defaultValue);
	}

	public static void SetString (string key, string value) {
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.Save();
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// English strings from Resources/strings.txt, one "key=value" a line (the value kept whole, trailing spaces too). The text of a label is its key;
/// an unknown key comes back as it was.
/// </summary>
public static class Localizator {
	public static bool isInited;

	static Dictionary<string, string> strings = new Dictionary<string, string>();

	public static void Init () {
		if (!isInited)
			ForceInit();
	}

	public static void ForceInit () {
		strings.Clear();
		TextAsset asset = Resources.Load<TextAsset>("strings");
		foreach (string line in asset.text.Replace("\r", "").Split('\n')) {
			int i = line.IndexOf('=');
			if (i > 0)
				strings[line.Substring(0, i)] = line.Substring(i + 1);
		}
		isInited = true;
	}

	public static string GetString (string key) {
		Init();
		string value;
		return strings.TryGetValue(key, out value) ? value : key;
	}

	public static string Localize (string text) {
		return GetString(text);
	}
}

using UnityEngine;

/// <summary>
/// LoadLevel opens the loading scene; the loader there loads the named scene in the background and
/// holds it until LoadProgressBar sets allowSceneActivation.
/// </summary>
public class CustomLevelLoader : MonoBehaviour {
	public static CustomLevelLoader Instance;

	static string levelName;

	public AsyncOperation levelAsync;

	/// The load's progress from 0 to 1: a load held back from activation stops at 0.9, which reads as 1.
	public static float Progress {
		get { return Instance && Instance.levelAsync != null ? Mathf.Clamp01(Instance.levelAsync.progress / 0.9f) : 0f; }
	}

	public static void LoadLevel (string name) {
		levelName = name;
		Application.LoadLevel("loading");
	}

	void Awake () {
		Instance = this;
	}

	void Start () {
		levelAsync = Application.LoadLevelAsync(levelName);
		levelAsync.allowSceneActivation = false;
	}
}

using UnityEngine;

/// <summary>
/// Counts the level's time; CheckTimeFinal stops it and shows it as minutes:seconds.
/// </summary>
public class Timer : MonoBehaviour {
	public static Timer Instance;

	public UILabel label;

	float time;
	bool stopped;

	void Awake () {
		Instance = this;
	}

	void Update () {
		if (!stopped)
			time += Time.deltaTime;
	}

	public void CheckTimeFinal () {
		stopped = true;
		int seconds = (int)time;
		label.text = string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
	}
}

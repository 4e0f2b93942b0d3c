/*
 * Tracks the level's menu state and freezes time while paused; only Normal can pause and only
 * Pause can resume.
 */
using UnityEngine;

public class NGameMenu : MonoBehaviour {
	public enum NGameMenuState { Normal, Pause, Win, Loss }

	public static NGameMenu Instance;

	public NGameMenuState State;

	void Awake () {
		Instance = this;
		State = NGameMenuState.Normal;
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Win or Loss leaves the time scale alone and blocks later pausing.
	/// </summary>
	public void OnWon () {
		State = NGameMenuState.Win;
	}

	public void OnLost () {
		State = NGameMenuState.Loss;
	}

	public void OnPauseButton_Click () {
		if (State != NGameMenuState.Normal) return;
		State = NGameMenuState.Pause;
		Time.timeScale = 0f;
	}

	public void OnResumeButton_Click () {
		if (State != NGameMenuState.Pause) return;
		State = NGameMenuState.Normal;
		Time.timeScale = 1f;
	}
}

/*
 * Runs the first in-game tutorial. On start it shows a warning message, then each frame keeps the
 * speed lever hints visible until the player's train reaches speed 1 and hides them from then on.
 * EndTutorial records that the tutorial is done and loads the scene at build index 1.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {
	
	public GameObject speedLeverUIAnimation;
	public GameObject speedLeverGOAnimation;
	
	public bool waitingForUserToMove;

	/// <summary>
	/// Stored the other way round: a missing key or 0 means first time, and setting false writes 1.
	/// </summary>
	public static bool isFirstTime {
		get { return PlayerPrefs.GetInt("isFirstTime", 0) == 0 ? true : false; }
		set { PlayerPrefs.SetInt("isFirstTime", value ? 0 : 1); PlayerPrefs.Save();}
	}

	// Use this for initialization
	void Start () {

        WarningManager.Instance.ShowWarning("menu_text_1");

		waitingForUserToMove = true;
	}
	
	// Update is called once per frame
	void Update () {
		// Nothing in this class sets the flag back to true after Start, so once the train reaches
		// speed 1 the hints stay hidden.
		if (waitingForUserToMove) {
			if (Train.player.trainController.speed < 1) {
				speedLeverUIAnimation.SetActive(true);
				speedLeverGOAnimation.SetActive(true);
			} 
			else {
				waitingForUserToMove = false;
			}
		} 
		else {
			speedLeverUIAnimation.SetActive(false);
			speedLeverGOAnimation.SetActive(false);
		}
	}
	
	public void EndTutorial () {
		isFirstTime = false;
        Application.LoadLevel(1);
	}

}

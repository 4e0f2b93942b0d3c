/*
 * Ends the level the first time any Train enters this trigger.
 */
using UnityEngine;

public class EndLevelTrain : MonoBehaviour {

	bool already;

	private void OnTriggerEnter (Collider col){
		var train = col.gameObject.GetComponent <Train>();

		if (train && !already){
			already = true;
			EndLevel ();
		}
	}
	public void EndLevel(){
		CDebug.Log ("конец");
		GameController.Instance.endLevel = true;
		GameController.Instance.StopTrain ();

		// Reschedules itself, so the end flag and the train stop are reapplied every half second
		// from then on.
		Invoke("EndLevel", 0.5f);
	}
}

/*
 * Sets the current speed limit when the player train enters, using each settings entry whose
 * forward flag matches the route follower's; the last matching entry wins.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class TrainSpeedArea : MonoBehaviour {
	[System.Serializable]
	public class Settings {

		public bool forward;
		public TrainSpeedControlManager.SpeedLimit speedLimit;

	}
	public Settings[] settings;

	void OnTriggerEnter(Collider col){
		var train = col.GetComponentInParent <Train>();
		if (train && Train.player == train){
			for (int i = 0; i < settings.Length; i++) {

				if (settings[i].forward == train.trainController.follower.forward){
					TrainSpeedControlManager.Instance.currentSpeedLimit = settings[i].speedLimit;
				}
			}
		}
	}
}

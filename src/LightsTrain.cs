/*
 * Toggles the train lights once when anything enters this trigger, then removes itself.
 */
using UnityEngine;

public class LightsTrain : MonoBehaviour {

	void OnTriggerEnter (){
		TrainUserControls.Instance.LightsChange();
		Destroy (gameObject);
	}
}

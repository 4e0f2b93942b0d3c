/*
 * Switches the player train's tunnel light intensity to its station value while the player is
 * inside this trigger, then restores the saved value on exit and removes the zone.
 */
using UnityEngine;

public class LightZone : MonoBehaviour {

	const float maxIntens = 6.24f;
	TrainLights tl;
	float sti;

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter(Collider col) {

		if (col.GetComponentInParent <Train>() == Train.player){
			Debug.Log ("on!");
			if (!tl)
				Init ();
			tl.tunnelIntensity = tl.stationIntensity;
			tl.onStation = true;
		}
	}

	void OnTriggerExit(Collider col) {
		if (col.GetComponentInParent <Train>() == Train.player){
			Debug.Log ("off!");
			if (!tl)
				Init ();
			tl.tunnelIntensity = sti;
			tl.onStation = true;

			Destroy (gameObject);
		}
	}
	void Init(){
		// Caches the first TrainLights found and its intensity before any change, so the exit can
		// restore it.
		tl = GameObject.FindObjectOfType <TrainLights>(); 
		sti = tl.tunnelIntensity;
	}
}

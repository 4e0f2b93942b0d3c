/*
 * Moves the material's _RimValue from 0 to 1 and back every two seconds of level time.
 */
using UnityEngine;

public class RimPingPong : MonoBehaviour {

	public Renderer rend;
	private float autoRimTimer;

	void Update () {
		if (rend) {
			autoRimTimer = Mathf.PingPong (Time.timeSinceLevelLoad, 1);
			rend.material.SetFloat("_RimValue", autoRimTimer);
		}
	}
}

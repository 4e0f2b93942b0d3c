using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Switches the player train's headlight projectors off while it is at a station and back on when
/// it leaves, with onStation tracking which state was last applied; LightZone writes
/// tunnelIntensity and onStation from outside.
/// </summary>
public class TrainLights : MonoBehaviour {

	public float tunnelIntensity = 6.4f;
	public float stationIntensity;
	public List <Light> lights;
	public GameObject[] Projectors;
    public bool onStation;

	float startIntensity;
	float curIntensity;
	float targetIntensity;

	void Start () {
		// With no lights listed, the component removes itself at start.
		if (lights.Count <= 0)
			DestroyImmediate(this);
	}
				
	void Update () {
		// Each branch fires only when the station state changes, and flipping onStation stops it
		// from repeating next frame.
		if (onStation){
			if (!Train.player.currentStation){
				ActiveLights();
				SwitchIntensity(false);
			}
		}else{
			if (Train.player.currentStation){
				DisableLights();
				SwitchIntensity (true);
			}
		}
	}

	public void ActiveLights(){
		foreach(GameObject pj in Projectors)
			pj.SetActive(true);
	}
	
	public void DisableLights(){
		foreach(GameObject pj in Projectors)
			pj.SetActive(false);
	}
	
	void SwitchIntensity (bool state){
		onStation = state;
	}

	IEnumerator LerpIntensity (float targetIntensity){
		
		float startIntensity = lights [0].intensity;
		float curIntensity = 0;

		while (targetIntensity - curIntensity > float.Epsilon) {
			curIntensity = Mathf.Lerp (startIntensity, targetIntensity, Time.deltaTime);

			foreach (Light l in lights) {
				l.intensity = curIntensity;
			}
			yield return null;
		}
	}


}

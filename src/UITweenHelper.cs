/*
 * Keeps the first instance in the static Instance, and later instances remove this component on
 * Awake.
 */
using UnityEngine;

public class UITweenHelper : MonoBehaviour {
	public static UITweenHelper Instance;

	public UITweener slidersTween;

	void Awake () {
		if (Instance) {
			Destroy(this);
		} else {
			Instance = this;
		}
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}

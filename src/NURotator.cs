/*
 * Rotates the RectTransform each frame by SpeedVector, read as Euler degrees per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class NURotator : MonoBehaviour {

	RectTransform rt;
	public Vector3 SpeedVector; 

	void Start()
	{
		rt = GetComponent<RectTransform>();
	}

	void Update()
	{
		rt.Rotate(SpeedVector * Time.deltaTime);
	}
}

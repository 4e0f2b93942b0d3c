/*
 * Scrolls the train and map lists smoothly to a target horizontal position over half a second.
 * Both lists share the target field, so ChangeScroll and ChangeScrollMap overwrite each other's
 * value. Each method restarts its own coroutine by name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ScrollAutoTrain : MonoBehaviour
{
	public static ScrollAutoTrain Instance;
	public ScrollRect ScrollTrain;
	public ScrollRect ScrollMap;
	float temp;
	private float duration = 0.5f;
	private float target = 0.7f;

	void Start () 
	{
		Instance = this;
		temp = 0.45f;
	}


	void Update () 
	{


	}
	
	/// <summary>
	/// Index 0 targets temp (0.45) and num 2 targets 0.7; case 3 also halves the scrollbar size.
	/// Any other number keeps the previous target.
	/// </summary>
	public void ChangeScroll(int num)
	{
		switch (num)
		{
			case 0:
				target = temp;
				break;
			
			case 1:
				target = 0.5f;
				break;
			
			case 2:
				target = 0.7f;
				break;
			
			case 3:
				target = 0.95f;
				ScrollTrain.horizontalScrollbar.size = 0.5f;
				break;
		}
		
		this.StopCoroutine("Lerp");
		this.StartCoroutine("Lerp");
	}

	public void ChangeScrollMap(int num)
	{
		switch (num)
		{
			case 0:
				target = 0.45f;
				break;
			
			case 1:
				target = 0.5f;
				break;
			
			case 2:
				target = 0.7f;
				break;
			
			case 3:
				target = 0.95f;
				break;
		}
		
		this.StopCoroutine("LerpMap");
		this.StartCoroutine("LerpMap");
	}

	IEnumerator Lerp ()
	{
		float end = Time.time + duration;
		float startNum = ScrollTrain.horizontalNormalizedPosition;
		while (Time.time < end) {
			// t rises linearly from 0 to 1: with 0.2 s left, t = 1 - 0.2/0.5 = 0.6.
			float t = (end - Time.time)/duration; // 0..1
			t = 1f - t;
			ScrollTrain.horizontalNormalizedPosition = Mathf.Lerp (startNum, target, t);
			yield return null;
		}
	}

	IEnumerator LerpMap ()
	{
		float end = Time.time + duration;
		var startNum = ScrollMap.horizontalNormalizedPosition;
		while (Time.time < end) {
			var t = (end - Time.time)/duration; // 0..1
			t = 1f - t;
			ScrollMap.horizontalNormalizedPosition = Mathf.Lerp (startNum, target, t);
			yield return null;
		}
	}
}

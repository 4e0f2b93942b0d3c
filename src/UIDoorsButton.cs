/*
 * Each frame, plays the tween in reverse only while the train is stopped at a station with
 * lockedDoors false, and forward otherwise.
 */
using UnityEngine;

public class UIDoorsButton : MonoBehaviour {
	UIWidget widget;
	public static bool lockedDoors;
	private UITweener tween;

	public GameObject open;
	public GameObject close;

	void Start ()
	{
		widget = GetComponent<UIWidget> ();
		tween = GetComponent<UITweener>();
		lockedDoors = false;
	}


	void Update()
	{

		if ( Train.player.currentStation && GameController.Instance.IsTrainStopped )
		{
			if(lockedDoors==false)
				tween.PlayReverse();
			else
				tween.PlayForward();
		}
		else 
			tween.PlayForward();

		if(open && close)
		{
			bool state = DoorsController.Instance.isOpenDoors();

			// The open icon shows while the doors are closed, and the close icon while they are
			// open.
			open.SetActive(!state);
			close.SetActive(state);
		}
	}
}

/*
 * Each frame, shows the widget while the player train is at a station and hides it otherwise.
 */
using UnityEngine;

public class UICameraButton : MonoBehaviour {
	UIWidget widget;
	
	void Start ()
	{
		widget = GetComponent<UIWidget> ();
	}
	
	void Update()
	{
		if ( Train.player.currentStation)
		{
			widget.alpha = 1;
		} else
		{
			widget.alpha = 0;
		}
	}
}

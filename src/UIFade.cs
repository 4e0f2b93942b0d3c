/*
 * Eases the widget toward transparent at a station and toward opaque elsewhere.
 */
using UnityEngine;

public class UIFade : MonoBehaviour {
	UIWidget widget;

	void Start ()
	{
		widget = GetComponent<UIWidget> ();
	}

	void Update()
	{
		widget.alpha = Mathf.Lerp (widget.alpha, Train.player.currentStation ? 0 : 1, Time.deltaTime);
	}
}

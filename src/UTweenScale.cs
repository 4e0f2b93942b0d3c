/*
 * Tweens a RectTransform linearly from From to To: Absolute changes sizeDelta and Relative changes
 * localScale.
 */
using UnityEngine;

public class UTweenScale : UTween
{
	public enum SystemCoord
	{
		Relative,
		Absolute,
	}
	public Vector2 From;
	public Vector2 To;

	public SystemCoord CoordScale;

	private RectTransform myRectTransform;

	internal void Awake ()
	{
		myRectTransform = GetComponent<RectTransform> ();
	}

	protected override void Effect (float time)
	{
		if (CoordScale == SystemCoord.Absolute) {
			myRectTransform.sizeDelta = From + (To - From) * time / Duration;
		} else {
			// The Vector2 becomes a Vector3 with z set to 0, so localScale.z is 0 in this mode.
			myRectTransform.localScale = From + (To - From) * time / Duration;
		}
	}
}

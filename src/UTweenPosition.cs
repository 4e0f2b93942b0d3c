/*
 * Moves the object linearly from From to To, in local position, world position or anchored
 * position, as RePosition selects.
 */
using UnityEngine;

public class UTweenPosition : UTween 
{
	public enum PositionStyle
	{
		local,
		world,
		anchor,
	}
	public Vector3 From;
	public Vector3 To;
	public PositionStyle RePosition;
	
	private RectTransform myRectTransform;
	
	internal void Awake()
	{
		myRectTransform = GetComponent<RectTransform>();
	}
	
	protected override void Effect (float time)
	{
		switch(RePosition)
		{
		case PositionStyle.local:
			transform.localPosition = From + (To - From) * time / Duration;
			break;
		case PositionStyle.world:
			transform.position = From + (To - From) * time / Duration;
			break;
		case PositionStyle.anchor:
			// anchoredPosition is a Vector2, so the z of From and To is dropped here.
			myRectTransform.anchoredPosition = From + (To - From) * time / Duration;
			break;
		}
	}
}

/*
 * Fades a CanvasGroup's alpha linearly from From to To, and adds a CanvasGroup in Awake if the
 * object has none.
 */
using UnityEngine;

public class UTweenAlpha : UTween
{
	public float From;
	public float To;
	private CanvasGroup myCanvasGroup;

	internal void Awake()
	{
		myCanvasGroup = GetComponent<CanvasGroup>();
		if(myCanvasGroup == null)
		{
			myCanvasGroup = gameObject.AddComponent<CanvasGroup>();
		}
	}
	
	protected override void Effect (float time)
	{
		myCanvasGroup.alpha = From + (To - From) * time / Duration;
	}
}

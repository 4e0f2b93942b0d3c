/*
 * Shows transferred passengers over the target as n/m every frame. On each change it restarts the
 * color tween and replays the lights curve from time zero.
 */
using UnityEngine;

public class UIPassangersCount : MonoBehaviour
{
	public UILabel label;
	public UITexture lightsOn;
	public AnimationCurve curve;
	public TweenColor colorPassangers;
	
	private int lastValue;
	private float startTime;
	
	void Start()
	{
		if ( !label )
		{
			label = GetComponent<UILabel>();
		}
		
		if ( !label )
		{
			Destroy( this );
		}

		// Seeding lastValue with the current count keeps the first frame from counting as a
		// change.
		lastValue = GameController.Instance.passangersTransfered;
		
		// Until the first change, the curve is read at seconds since level load plus one.
		startTime = -1;
	}
	
	void Update()
	{
		label.text = GameController.Instance.passangersTransfered + "/" + GameController.Instance.currentpassangersTransferedToWin;
		if( lightsOn )
		{
			if( GameController.Instance.passangersTransfered != lastValue )
			{
				startTime =  Time.timeSinceLevelLoad;
				colorPassangers.ResetToBeginning();
				colorPassangers.PlayForward();
				lastValue = GameController.Instance.passangersTransfered;
			}
			lightsOn.alpha = curve.Evaluate( Time.timeSinceLevelLoad - startTime );
		}
	}
}

/*
 * Records the pointer position at press and at release. It measures the drag between them as a
 * fraction of the screen width and height and logs the result.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SwipeMenu : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	private Vector2 Start;
	private Vector2 End;

	public void OnPointerDown (PointerEventData eventData)
	{
		Start = eventData.position;
	}

	public void OnPointerUp (PointerEventData eventData)
	{
		End = eventData.position;
		CheckSwipe (Start, End);
	}

	private void CheckSwipe (Vector2 aPoint, Vector2 bPoint)
	{
		// res is start minus end, so a drag to the left gives a positive x. For example, a
		// 540-pixel drag on a 1080-wide screen gives widthSwipe 0.5.
		Vector2 res = aPoint - bPoint;
		float widthSwipe = res.x / Screen.width, heightSwipe = res.y / Screen.height;
		CDebug.Log ("res = " + res + ". A = " + res.x + " B = " + res.y);
		CDebug.Log ("WIDTH = " + widthSwipe + " HEIGHT = " + heightSwipe);
	}
}

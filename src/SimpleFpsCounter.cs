/*
 * Shows a frame-rate label with the lowest and highest samples seen. The label is updated by the
 * Start coroutine and drawn by OnGUI at Depth, and it reads Pause while the time scale isn't 1.
 */
using UnityEngine;
using System.Collections;

public class SimpleFpsCounter : MonoBehaviour 
{
	public Rect InfoRect = new Rect(0.01f, 0.01f, 0.25f, 0.1f);

	public int Depth = -100;

	public float RefreshRate = 0.1f;

	public float FontSize = 32;

	public Color FontColor = Color.red;

	string label = string.Empty;

	Rect infoRect;

	int min = int.MaxValue;
	int max = int.MinValue;
	int count = 0;

	GUIStyle style = new GUIStyle();

	void Awake()
	{
		// Converted once from fractions of the shorter screen side, so on 1920x1080 the default x
		// of 0.01 becomes 10.8 pixels and the width of 0.25 becomes 270.
		infoRect = ConvertRect(InfoRect);
		style.fontSize = (int)FontSize;
		style.fontStyle = FontStyle.Bold;
    }

    private Rect ConvertRect(Rect relativeRect)
    {
        return new Rect(Convert(relativeRect.x), Convert(relativeRect.y), Convert(relativeRect.width), Convert(relativeRect.height));
    }

    private float Convert(float relative)
    {
        return relative * Mathf.Min(Screen.width, Screen.height);
    }

    IEnumerator Start () 
	{
		while (true)
		{
			if (Time.timeScale == 1.0f) 
			{	
				yield return new WaitForSeconds(RefreshRate);
				
				// A sample comes from a single frame's deltaTime, so a 0.02 second frame reads 50.
				count = Mathf.RoundToInt(1 / Time.deltaTime);
				min = Mathf.Min(count, min);
				max = Mathf.Max(count, max);
				
				label = "FPS: " + count + " (" + min + "-" + max + ")";
			} else {
				label = "Pause";
			}
			yield return new WaitForSeconds(RefreshRate);
		}
	}

    void OnGUI()
    {
		GUI.depth = Depth;
        GUI.Label(infoRect, label, style);
    }
}

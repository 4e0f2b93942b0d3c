/*
 * Keeps a single persistent object in macOS players that draws the label OS X Build in a fully
 * transparent color on each GUI pass. On other platforms, and for duplicates, the object destroys
 * itself.
 */
using UnityEngine;

public class OSXHandler : MonoBehaviour {

	public static OSXHandler Instance;

	GUIStyle style;

	string text = "OS X Build";
	Rect rect = new Rect(0, 0, 100, 100);
	Color color = new Color(0, 0, 0, 0);

	void Awake()
	{
		if (Application.platform != RuntimePlatform.OSXPlayer)
		{
			Destroy(gameObject);
			return;
		}
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
			transform.parent = null;
			style = new GUIStyle();
			style.normal.textColor = color;
		} else
		{
			Destroy(gameObject);
		}
	}

	void OnGUI()
	{
		GUI.Label(rect, text, style);
	}
}

/*
 * Flashes a UI Text green when its number rises and red when it falls, then fades it back to its
 * starting color.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICanvasColorer : MonoBehaviour {
	private Text textTemp;
	private string lastValue;
	private int lastIntValue;
	private Color defaultColor;
	

	void Start()
	{
		textTemp = GetComponent<Text> ();
		defaultColor = textTemp.color;
	}
	
	void Update()
	{	
		// The fade only runs on frames where the text is unchanged. Non-numeric text updates
		// lastValue but leaves the color and lastIntValue alone. lastIntValue starts at 0, so the
		// first positive number counts as a rise.
		if( textTemp.text != lastValue )
		{
			int	value;
			
			if( int.TryParse( textTemp.text, out value ) )
			{
				if( value != lastIntValue )
				{
					if( value > lastIntValue )
					{
						textTemp.color = Color.green;
					}
					else
					{
						textTemp.color = Color.red;
					}
					
					lastIntValue = value;
					
				}
			}
			
			lastValue = textTemp.text;
		}
		else
		{
			textTemp.color = Color.Lerp( textTemp.color, defaultColor, RealTime.deltaTime );
		}
	}
}

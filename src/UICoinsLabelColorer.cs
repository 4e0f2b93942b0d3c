/*
 * While the menu shows a win, watches a label's number. It flashes the label green on a rise or
 * red on a fall and fades back to the original color on unchanged frames. With animStats set, each
 * change also calls the coin counter's AnimateProgress up or down.
 */
using UnityEngine;

public class UICoinsLabelColorer : MonoBehaviour
{
	private Color defaultColor;
	private string lastValue;
	private int lastIntValue;
	private UILabel label;
    public bool animStats;

	void Start()
	{
		label = GetComponent<UILabel>();
		defaultColor = label.color;
	}
	
	void Update()
	{
		// No tracking happens before a win, so lastIntValue stays 0. The first number seen after
		// the win therefore counts as a rise if it is above zero.
		if ( NGameMenu.Instance.State != NGameMenu.NGameMenuState.Win ) return;
		
		if( label.text != lastValue )
		{
			int	value;
			
			if( int.TryParse( label.text, out value ) )
			{
				if( value != lastIntValue )
				{
					if( value > lastIntValue )
					{
                        if (animStats == true) {
                            UICoinCounter.Instance.AnimateProgress(true);
                        }
						label.color = Color.green;
					}
					else
					{
                        if (animStats == true) {
                            UICoinCounter.Instance.AnimateProgress(false);
                        }
						label.color = Color.red;
					}
					
					lastIntValue = value;
					
				}
			}
			
			lastValue = label.text;
		}
		else
		{
			label.color = Color.Lerp( label.color, defaultColor, RealTime.deltaTime );
		}
	}
}

/*
 * Writes Stats.Money into a label every frame, and removes itself when no label is found.
 */
using UnityEngine;

public class UICoins : MonoBehaviour
{
	public UILabel label;
	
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
	}
	
	void Update()
	{
		label.text = Stats.Money.ToString();
	}
}

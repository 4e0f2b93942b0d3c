/*
 * Rewrites the attached Text with the current money every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewUICoins : MonoBehaviour
{
	Text text;

	void Start () 
	{
		text = GetComponent<Text>();
	}
	
	void Update () 
	{
		text.text = Stats.Money.ToString();
	}
}

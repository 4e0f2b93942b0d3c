/*
 * Fills the train info text fields from five parallel arrays, so index i in SetInfo picks the same
 * train's name, speed, output, date and weight. Instance is set in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoTrainsData : MonoBehaviour 
{
	
	public static InfoTrainsData Instance;
	
	public Text NameUI;
	
	public Text SpeedUI;
	
	public Text MaxPutUI;
	
	public Text DateUI;
	
	public Text WeightUI;
	
	private string[] namesTrains = 
	{
		"81-713.2M",
		"81-717.1",
		"AYG-27",
		"81-541N"
	};
	
	private string[] maxSpeed = 
	{
		"90 kph",
		"120 kph",
		"130 kph",
		"140 kph"
	};
	
	private string[] maxOutPut = 
	{
		"4х72 kW",
		"4х80 kW",
		"4х95 kW",
		"4х110 kW"
	};
	
	private string[] date = 
	{
		"21.01.1977",
		"27.11.1991",
		"27.11.1993",
		"19.05.2013"
	};
	
	private string[] weight = 
	{
		"120t",
		"140t",
		"200t",
		"230t"
	};
	
	void Start () 
	{
		Instance = this;
	}
	
	/// <summary>
	/// i must be 0 to 3, which matches the length of each array.
	/// </summary>
	public void SetInfo(int i)
	{
		NameUI.text = namesTrains[i];
		SpeedUI.text = maxSpeed[i];
		MaxPutUI.text = maxOutPut[i];
		DateUI.text = date[i];
		WeightUI.text = weight[i];
	}
}

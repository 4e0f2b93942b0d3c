/*
 * Shows speed hints. Each frame, while the player train can move and current speed is under 0.2,
 * the Up hint appears if visibleHelp allows it. StopHelp shows Down while current speed exceeds
 * the recommended speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpSpeedUI : MonoBehaviour 
{
	public static HelpSpeedUI Instance;
	public Slider RecommendSpeed;
	public Slider CurrentSpeed;
	public UITexture Up;
	public UITexture Down;

	[HideInInspector]
	public bool visibleHelp;

	void Start () 
	{
		Instance = this;
		visibleHelp = true;
	}
	
	void Update () 
	{
		if (Train.player.canMove)
		{
			if (CurrentSpeed.value < 0.2f)
			{
				GoHelp();
			}
			else
			{
				Up.enabled = false;
			}
		}
		else
		{
			Up.enabled = false;
		}
	}
	
	public void GoHelp()
	{
		if (visibleHelp)
		{
			Up.enabled = true;
		}
	}
	
	public void StopHelp()
	{
		if (CurrentSpeed.value - RecommendSpeed.value > 0.001f)
		{
			Down.enabled = true;
		}
		else
		{
			Down.enabled = false;
		}
	}
	
	public void Reset()
	{
		Down.enabled = false;
	}
}

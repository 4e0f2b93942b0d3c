/*
 * Collects every TTrigger present at Awake and lets a single call make only a given set of them
 * active.
 */
using UnityEngine;
using System.Collections.Generic;

public class TTriggerManager : MonoBehaviour
{
	public static TTriggerManager Instance;
	
	public List<TTrigger> allTriggers;
	
	void Awake()
	{
		Instance = this;
		
		allTriggers = new List<TTrigger>(FindObjectsOfType<TTrigger>());
	}
	
	public void EnableTriggersOnly(List<TTrigger> triggers)
	{
		// A null or empty list leaves every trigger's state unchanged.
		if(triggers != null && triggers.Count > 0)
		{
			foreach(TTrigger trigger in allTriggers)
			{
				trigger.activated = false;
				
				if(triggers.Contains(trigger))
				{
					trigger.activated = true;
				}
			}
		}
	}
}

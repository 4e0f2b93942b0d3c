/*
 * Runs inspector-assigned event lists when a collider enters or leaves, but only while activated
 * and only for a matching collider. Each firing then destroys the object or clears activated, so
 * the trigger fires at most once per activation.
 */
using UnityEngine;
using System.Collections.Generic;

public class TTrigger : MonoBehaviour
{
	[HideInInspector] public List<EventDelegate> onTriggerEnter = new List<EventDelegate>();
	[HideInInspector] public List<EventDelegate> onTriggerExit = new List<EventDelegate>();
	[HideInInspector] public List<EventDelegate> onTriggerStay = new List<EventDelegate>();
	
	public bool isCriteriaPlayer;
	public Transform criteria;
	public bool autoDestroy;
	
	public bool activated = false;
	
	protected virtual void OnTriggerEnter(Collider col)
	{
		Excecute(onTriggerEnter, col);
	}
	
	void OnTriggerExit(Collider col)
	{
		Excecute(onTriggerExit, col);
	}
	
	void Excecute(List<EventDelegate> events, Collider col)
	{
		bool act = false;
		if(activated)
		{
			// Player mode matches colliders under the player's Train; criteria mode matches when
			// criteria is the collider's own transform or an ancestor of it; with neither set, any
			// collider matches.
			if(isCriteriaPlayer)
			{
				Train player = col.GetComponentInParent<Train>();
				
				if(player == Train.player)
				{
					EventDelegate.Execute(events);
					act = true;
				}
			}
			else if(criteria)
			{
				List<Transform> parents = new List<Transform>(col.GetComponentsInParent<Transform>());
				if(parents.Contains(criteria))
				{
					EventDelegate.Execute(events);
					act = true;
				}
			}
			else
			{
				EventDelegate.Execute(events);
				act = true;
			}
		}
		
		if(act)
		{
			if(autoDestroy)
			{
				Destroy(gameObject);
			}
			else
			{
				activated = false;
			}
		}
	}
}

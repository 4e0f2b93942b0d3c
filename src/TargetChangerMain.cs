/*
 * Redirects boarding passengers at a door. While the train is stopped, each passenger within 10
 * units who is going inside and whose target is a child of this object, and only while the doors
 * are open, gets whichever of the left or right next targets sorts first from its position.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(BoxCollider))]
public class TargetChangerMain : MonoBehaviour {

	public Transform nextTargetLeft;
	public Transform nextTargetRight;
	
	private Collider col;
	private Train train;
	
	private float distance = 10f;

	void Awake()
	{
		train = GetComponentInParent<Train>();
		col = GetComponent<Collider>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// When PassangerController.Passangers is null, the scan is skipped.
		if(GameController.Instance.IsTrainStopped && PassangerController.Passangers != null)
		{
			foreach(PassangerController pass in PassangerController.Passangers)
			{
				if(Vector3.Distance(pass.transform.position, transform.position) < distance)
				{
					ChangeTarget(pass);
				}
			}
		}
		
	}
	void ChangeTarget(PassangerController passanger)
	{
		if (passanger && passanger.target && passanger.target.parent == transform && passanger.state == PassangerController.PState.goingInside && DoorsController.Instance.isOpenDoors())
		{
			Utils.TransformDistanceCompararer comparer = new Utils.TransformDistanceCompararer(passanger.transform.position);
			List<Transform> list = new List<Transform>();
			list.Add(nextTargetLeft);
			list.Add(nextTargetRight);
			list.Sort(comparer);
			passanger.SetTarget(list[0]);
		}
	}
	
	void OnDrawGizmos()
	{
		if(GameController.Instance.IsTrainStopped)
		{
			Gizmos.DrawWireSphere(this.transform.position, distance);
			
			Gizmos.color = Color.cyan;
			// Draws a chain through the first child three levels deep, so that hierarchy must
			// exist or GetChild throws.
			Gizmos.DrawLine(this.transform.position, transform.GetChild(0).position);
			Gizmos.DrawLine(this.transform.GetChild(0).position, transform.GetChild(0).GetChild(0).position);
			Gizmos.DrawLine(this.transform.GetChild(0).GetChild(0).position, transform.GetChild(0).GetChild(0).GetChild(0).position);
		}
	}
}

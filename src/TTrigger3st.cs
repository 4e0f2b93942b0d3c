using UnityEngine;

public class TTrigger3st : TTrigger
{
	public TrainSpawner criteria;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	protected override void OnTriggerEnter(Collider col)
	{
		if(criteria && criteria.active)
		{
			base.OnTriggerEnter(col);
		}
	}
}

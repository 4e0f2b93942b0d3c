/*
 * Shows a random set of seated figures matching the holder's passenger count, capped at nine; all
 * figures start hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class PeopleInTrain : MonoBehaviour {
	
	public TrainPassangersHolder holderController;
	int numPeople;

	int temp;
	int n;

	public GameObject[] peopleInTrain = new GameObject[10];
	public List <GameObject> listPeople = new List<GameObject>();

	void Start () {
		foreach(GameObject i in peopleInTrain){
			i.SetActive (false);
		}
	}

	public void CheckPeopleAfter (){
		numPeople = holderController.passangers.Count;

		foreach(GameObject l in peopleInTrain){
			l.SetActive (false);
			listPeople.Add (l);
		}

		if (numPeople > 9){
			numPeople = 9;
		}
		n = listPeople.Count;

		// Each pick is removed from the pool so no figure is chosen twice; for example, 4
		// passengers with 10 figures shows 4 distinct ones.
		for (int i = 0; i < numPeople; i++){
			temp = Random.Range (0, n);
			listPeople [temp].SetActive(true);
			
			listPeople.Remove (listPeople [temp]);
			n--;
		}
		listPeople.Clear ();
	}	
}

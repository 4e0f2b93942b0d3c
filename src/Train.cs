/*
 * Ties a train's child components together, marks the player train through a static reference, and
 * reports a loss when the player touches an event train.
 */
using UnityEngine;

public class Train : MonoBehaviour {

	public static Train player;
	
	public bool isPlayer;
	public bool canMove;

	[HideInInspector]
	public TrainUserControls trainUserController;
	[HideInInspector]
	public TrainController trainController;
	[HideInInspector]
	public TrainPassangersHolder holder;	
	[HideInInspector]
	public TrainPassangerMood mood;
	
	public Station currentStation;
	
	public Doors[] leftDoors;
	public Doors[] rightDoors;
	
	public int vagonCapacity;	
	public int passangers;
	
	public Transform vagonLink;
	
	public TrainSpawner nextSpawner;

	void Awake () {

		// Set in Awake so other components can read Train.player from their Start.
		if (isPlayer)
			player = this;
		
		trainController = GetComponentInChildren <TrainController>();
		holder = GetComponentInChildren <TrainPassangersHolder>();	
		mood = GetComponentInChildren <TrainPassangerMood>();		
		
		if (isPlayer)
			trainUserController = GetComponentInChildren <TrainUserControls>();
	}

	// Use this for initialization
	void Start () {

		bool found = false;
		
		// Logs any train present in the scene that GameController does not list.
		foreach(Train otherTrain in GameController.Instance.trains){
			if (otherTrain == this)
				found = true;
		}
		
		if (!found){
			Debug.Log("Unspawned train spoted: " + name);
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter(Collider col){
		if (isPlayer){
			var collidingTrain = col.transform.GetComponentInParent <Train>();
			if (collidingTrain){
				// Only collisions with event trains end the game; other trains are ignored.
				if (collidingTrain.trainController.isEventTrain){
					NGameMenu.Instance.OnLost();
				}
			}
		}
	}
}

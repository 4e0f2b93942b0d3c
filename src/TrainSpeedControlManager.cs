/*
 * Issues speeding tickets against the current limit and eases a recommended speed toward a target
 * set by the mode. The target is the limit normally, zero in custom mode, tapers toward zero while
 * approaching a recorded position, and is 90 once out of station.
 */
using UnityEngine;

public class TrainSpeedControlManager : MonoBehaviour {

	public static TrainSpeedControlManager Instance;
	
	public float overSpeedFirstTimeDelay;
	public float overSpeedDelay;
	float currentOverSpeedDelay;
	float lastTimeOverSpeeded;
	public bool isOverSpeeding;

	public float recomendationSpeed;
	public float speedRecomendation;
	public enum SpeedLimit{fast, slow}
	public SpeedLimit currentSpeedLimit;

	public float stationP;

	public bool isRecomendating;

	[HideInInspector]
	public float speedKoef;
	
	public bool outOfStation = false;
	public bool ticketForOut = false;

	float currentRecomendationSpeed;

	bool isCustomRecomendation;

	Vector3 recomendationPos;

	Vector3 recomendationSavedPos;
	float recomendationSavedDist;
	float speedRecomendationTarget;

	public bool access = true;

	public float speedLimit{
		get{
			// The limits are 110 and 50 divided by 3.6, the factor TrainController uses for
			// display, giving about 30.6 and 13.9 in speed units.
			return currentSpeedLimit == SpeedLimit.fast ? 110.0f / 3.6f : 50.0f / 3.6f;

		}
	}


	void Awake(){
		if (Instance){
			// A second manager removes only itself, keeping the first as Instance.
			Destroy (this);
		}else{
			Instance = this;
		}

		currentRecomendationSpeed = recomendationSpeed;
	}

	// Use this for initialization
	void Start () {
		outOfStation = false;
		ticketForOut = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (!outOfStation) {

		
			// Speed must exceed the limit by more than 1 to count. The first ticket comes after
			// overSpeedFirstTimeDelay and later ones every overSpeedDelay, so with 3 and 5,
			// speeding from t=10 yields tickets at 13, 18 and 23. Slowing down resets to the first
			// delay.
			if (Train.player.trainController.speed > speedLimit + 1){
				if (isOverSpeeding){
					if (Time.timeSinceLevelLoad > lastTimeOverSpeeded + currentOverSpeedDelay){
						GameController.Instance.tickets++;
						lastTimeOverSpeeded = Time.timeSinceLevelLoad;
						currentOverSpeedDelay = overSpeedDelay;
					}
				}else{
					isOverSpeeding = true;
					lastTimeOverSpeeded = Time.timeSinceLevelLoad;
					currentOverSpeedDelay = overSpeedFirstTimeDelay;
				}
			}else if (isOverSpeeding){
				isOverSpeeding = false;
			}

			if(isCustomRecomendation){
				speedRecomendationTarget = 0;				
				currentRecomendationSpeed = 30f;

			}
			else if (isRecomendating && recomendationPos != Vector3.zero){
				
				float d = Vector3.Distance (Train.player.transform.position, recomendationPos);
				// stationP is the remaining distance over the starting distance; halfway there on
				// the slow limit, the target is about 7.0 and the rate 10. Being farther than the
				// start makes the rate negative, which the check below replaces with
				// recomendationSpeed.
				stationP = d / recomendationSavedDist;
				speedRecomendationTarget = Mathf.Lerp (speedLimit, 0.1f, 1 - stationP);
				currentRecomendationSpeed = 20f * (1 - stationP);
				
			}else{
				currentRecomendationSpeed = recomendationSpeed;
				speedRecomendationTarget = speedLimit;
			}

			if (speedRecomendationTarget < 0){
				speedRecomendationTarget = speedLimit;
			}
			
			if (currentRecomendationSpeed < 0){
				currentRecomendationSpeed = recomendationSpeed;
			}
			
			
			speedRecomendation = Mathf.MoveTowards(speedRecomendation, speedRecomendationTarget, Time.deltaTime * currentRecomendationSpeed);

		}else{
			speedRecomendation = Mathf.MoveTowards(speedRecomendation, 90f, Time.deltaTime * currentRecomendationSpeed);

		}
		
	}

	public void RecomendationMove(){

		outOfStation = true;

	}

	public void StartRecomendation(){
		isCustomRecomendation = true;

	}

	public void StartRecomendation(Vector3 pos){
		isRecomendating = true;
		recomendationPos = pos;
		// The start point and distance are stored so progress can be measured as a fraction.
		recomendationSavedPos = Train.player.transform.position;
		recomendationSavedDist = Vector3.Distance (recomendationSavedPos, recomendationPos);
	}

	public void StopRecomendation(){
		isRecomendating = false;
		isCustomRecomendation = false;
	}


	public void TicketForOutStation(){
		if (ticketForOut) {
			ticketForOut = false;
			GameController.Instance.tickets++;
		}
	}	
}

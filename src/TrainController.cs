/*
 * Moves a train each physics step. The player train accelerates from input, while non-player
 * trains that are not event trains copy the player's speed and steering. Every train turns toward
 * its target and advances along its forward axis.
 */
using UnityEngine;

public class TrainController : MonoBehaviour {

	public static TrainController Instance;
	
	public bool isEventTrain;

	public string displaySpeed = string.Empty;
	public float koefSpeed = 3.6f;
	public string speedometer;

	public RouteFollower follower;
	public float maxSpeed;
	public float speed;
	public float angularSpeed;
	public float acceleration;
	public Transform target;
	public bool fixY;
	float fixedY;

	Train train;
	TrainUserControls controls;
	Rigidbody rbTrain;

	Vector3 t;
	Vector3 pos;
	Quaternion toRot;
	Quaternion rot;
	
	void Awake () {
		// Each TrainController overwrites this, so it holds whichever one awoke last.
		Instance = this;
		
		train = GetComponent <Train>();
		controls = GetComponent <TrainUserControls>();		
		rbTrain = GetComponent <Rigidbody>();	
		
		if(follower)
			target = follower.target;

		fixedY = transform.position.y;
	}
	
	void Start () {
		displaySpeed = UISpeedometer.Instance.speedMetric;
        koefSpeed = UISpeedometer.Instance.speedKoef;
    }
    
	public void FixedUpdate () {
		if (!train.isPlayer){
			if (!isEventTrain){
				speed = Train.player.trainController.speed;
				angularSpeed = Train.player.trainController.angularSpeed;
				follower.damper = Train.player.trainController.follower.damper;
			}else{
				follower.damper = 10;
			}
		}else{
			var prevspeed = speed;
			// When this step slows the train, the drop is doubled, so braking is quicker than
			// speeding up; for example, 20 easing to 18 ends at 16.
			speed = Mathf.Lerp(speed, maxSpeed * controls.vertical, Time.deltaTime * acceleration);
			if (prevspeed > speed){
				speed -= prevspeed - speed;
			}
			
			if (!train.canMove){
				speed = 0;
			}
			
			speedometer = (speed * koefSpeed).ToString("0.0") + "\n" + displaySpeed;
			
			// Steering stiffness scales with speed and has a floor of 5: at speed 40 the damper is
			// 8, while angular speed stays at 5.
			follower.damper = speed / 5;
			
			if (follower.damper < 5)
				follower.damper = 5;
			
			angularSpeed = speed / 10;
			if (angularSpeed < 5)
				angularSpeed = 5;
		}
		t = target.position - transform.position;
		if (fixY) t.y = 0;
		toRot = Quaternion.LookRotation (t);
		rot = Quaternion.Lerp (transform.rotation, toRot, Time.deltaTime * angularSpeed);
		
		if (fixY) rot = Quaternion.Euler (0, rot.eulerAngles.y, 0);
		
		transform.rotation = rot;
			
		pos = transform.position + transform.forward * speed * Time.deltaTime;
		
		// With fixY set, this holds the train at the height recorded in Awake.
		if (fixY) pos.y = fixedY;
		
		if (train.canMove) rbTrain.MovePosition(pos);
	}
}

/*
 * Handles the driver's controls for the player train: the throttle value, the cab and station
 * cameras, the action-camera tweens, the lights, and the door button that ends a stop. vertical is
 * kept in 0..1 and fed to the lever animator every frame. A door press runs RealSwitchDoors, which
 * may respawn at the next spawner or end the game, opens or closes doors by station side, and
 * moves between the cab view and the station camera. The static flags CanMove, enableOtherCams and
 * tryEndRoute are shared with other components; Start resets the last two.
 */
using UnityEngine;

public class TrainUserControls : MonoBehaviour 
{
	private const int camN = 6;
	public static TrainUserControls Instance;
	private Train train;

	float _vertical;
	public float vertical
	{
		get { return _vertical; }
		// Every assignment is clamped, so -0.3 becomes 0 and 1.7 becomes 1.
		set { _vertical = Mathf.Clamp01(value); }
	}
		
	public PeopleInTrain pt;
	public TrainController tc;
	public Animator richagAnim;
	public Animator camAnim;
	public Camera camInside;	
	public GameObject cameraGUIButton;
	public GameObject guiCam;
	public GameObject[] CamObjects = new GameObject[4];
	public GameObject camKabina;
	public GameObject trainMesh;
	public GameObject MainCam;
	public TweenRotation actionCamRot;
	public TweenPosition[] actionCamPos = new TweenPosition[5];

	public bool canSwitchCamera = false;
	public GameObject[] Lights;

	public static bool CanMove = false;
	public static bool enableOtherCams = false;
	public static bool tryEndRoute = false;

	int camIndex = 0;
	private float[] tempTweenY = new float[5];
	private float[] tempMaxTweenY = new float[5];

	void Start () 
	{
		Instance = this;	
		tryEndRoute = false;
		enableOtherCams = false;
		train = GetComponent<Train>();

		UITweenHelper.Instance.slidersTween.PlayForward();
		// Caches each action camera's base target height plus 0.02, and a raised height 0.05 above
		// that, for Update to switch between. Needs five actionCamPos entries.
		for (int i = 0; i < 5; i++)
		{
			tempTweenY[i] = actionCamPos[i].to.y + 0.02f;
			tempMaxTweenY[i] = tempTweenY[i] + 0.05f;
		}
	}

	void Update()
	{
		if (richagAnim.gameObject.activeInHierarchy)
			richagAnim.SetFloat("SpeedLevel", vertical);

		// Above speed 4 the five action-camera position tweens and the rotation tween run; at or
		// below that speed they stop.
		if (tc.speed > 4)
		{
			for (int i = 0; i < 5; i++)
			{
				actionCamPos[i].enabled = true;
			}
			
			actionCamRot.enabled = true;

			if (vertical > 50)
				for (int i = 0; i < 5; i++)
				{
					actionCamPos[i].to = new Vector3(actionCamPos[i].to.x, tempMaxTweenY[i], actionCamPos[i].to.z);
				}
			else
				for (int i = 0; i < 5; i++)
				{
					actionCamPos[i].to = new Vector3(actionCamPos[i].to.x, tempTweenY[i], actionCamPos[i].to.z);
				}
		}
		else
		{
			for (int i = 0; i < 5; i++)
			{
				actionCamPos[i].enabled = false;
			}
			
			actionCamRot.enabled = false;
		}

		// When other cameras are not allowed, every extra camera object is switched off, and the
		// main camera comes back on once speed passes 0.1.
		if (enableOtherCams)
		{
			guiCam.SetActive(true);
		}
		else
		{
			guiCam.SetActive(false);
			foreach (GameObject go in CamObjects)
				go.SetActive(false);
			
			if (tc.speed > 0.1f)
				MainCam.SetActive(true);
		}
	}

	/// <summary>
	/// Acts only at a station. The view switch runs 0.5 s after the click trigger, and GoInside and
	/// GoOutside cancel a switch that is still pending.
	/// </summary>
	public void SwitchCamera() 
	{
		if (train.currentStation)
		{
			if (camAnim.gameObject.activeInHierarchy)
				camAnim.SetTrigger("Click");
			
			Invoke("RealSwitch", 0.5f);
		}
	}
	
	public void SwitchDoors() 
	{
		if (train.currentStation)
		{
			if (camAnim.gameObject.activeInHierarchy)
				camAnim.SetTrigger("Click");

			TrainSpeedControlManager.Instance.ticketForOut = false;
			
			Invoke("RealSwitchDoors", 0f);
		}
	}
	
	private void RealSwitchDoors()
	{
		GameController.Instance.EnableSpeed();

		// With tryEndRoute set, or with a stopped train while the menu is in its normal state, the
		// next spawner respawns the train; if there is no next spawner, the win screen is shown.
		if (tryEndRoute)
		{
			if (train.nextSpawner != null)
				train.nextSpawner.RespawnTrain();
			else
				NGameMenu.Instance.OnWon();
			
			tryEndRoute = false;
		}

		if (!train.canMove && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal)
		{
			if (train.nextSpawner != null)
				train.nextSpawner.RespawnTrain();
			else
				NGameMenu.Instance.OnWon();
		}

		// Doors are chosen by station side: left uses the follower's forward flag and right uses
		// its inverse. When both sides are set, an all-doors switch also runs first.
		if (train.currentStation.leftDoors && train.currentStation.rightDoors)
			DoorsController.Instance.SwtichAllDoors();
		
		if (train.currentStation.leftDoors)
			DoorsController.Instance.SwtichAllDoors(train.trainController.follower.forward);
		
		if (train.currentStation.rightDoors)
			DoorsController.Instance.SwtichAllDoors(!train.trainController.follower.forward);
		
		// While stopped in the cab view with the doors closed, the handle is hidden and the view
		// moves out to the station with door sounds. With the doors open in the station view, the
		// reverse happens, followed by a passenger check and a new speed recommendation.
		if (GameController.Instance.IsTrainStopped && camInside.gameObject.activeSelf)
		{
			if (!DoorsController.Instance.isOpenDoors())
			{
				GameController.Instance.Handle.SetActive(false);
				VoiceManager.Instance.isStation = true;
				VoiceManager.Instance.VoiceButtonStatus();

				GoOutside();

                DoorsSound.Instance.PlayOpen();
                SoundPlayer.Instance.Play("train_pneumo",0.4f);
                SetSliders(false);
			}	
		}

		if (GameController.Instance.IsTrainStopped && !camInside.gameObject.activeSelf)
        {
            if (DoorsController.Instance.isOpenDoors())
            {
                GoInside();
                GameController.Instance.Handle.SetActive(true);
                VoiceManager.Instance.isStation = false;
                VoiceManager.Instance.VoiceButtonStatus();

                DoorsSound.Instance.PlayClose();
                SoundPlayer.Instance.Play("trainArrive",0.8f);
                UIDoorsButton.lockedDoors = true;
                HelpSpeedUI.Instance.visibleHelp = true;


                pt.CheckPeopleAfter();
                TrainSpeedControlManager.Instance.RecomendationMove();
				SetSliders(true);
            }
        }
	}

	/// <summary>
	/// Sliders tween in when active is true and out when it is false.
	/// </summary>
	private void SetSliders(bool active)
	{
		if (active)
			UITweenHelper.Instance.slidersTween.PlayForward();
		else
			UITweenHelper.Instance.slidersTween.PlayReverse();
	}
	
	private void RealSwitch() 
	{
		if (camInside.gameObject.activeSelf)
			GoOutside();
		else
			GoInside();
	}

	public void CamButtonClick()
	{
		if (camInside.gameObject.activeSelf)
			GoOutside();
		else
			GoInside();
	}
	
	public void GoInside()
	{
		CancelInvoke("RealSwitch");

		camInside.gameObject.SetActive(true);
		if (train.currentStation)
			train.currentStation.stationCamera.gameObject.SetActive(false);
		CanMove = false;

		if (camKabina)
			camKabina.SetActive(true);
		if (trainMesh)
			trainMesh.SetActive(false);
	}
	
	public void GoOutside()
	{
		CancelInvoke("RealSwitch");
		
		if (train.currentStation && train.currentStation.stationCamera)
		{
			CDebug.Log("Going outside to " + train.currentStation.name + " cam: " + train.currentStation.stationCamera.name);
			camInside.gameObject.SetActive(false);
			train.currentStation.stationCamera.gameObject.SetActive(true);
			CanMove = true;
			
			if (camKabina)
				camKabina.SetActive(false);
			if (trainMesh)
				trainMesh.SetActive(true);
		}
	}

	/// <summary>
	/// Cycles camIndex through 0..6, wrapping from 6 back to 0. Index 0 shows the main camera; any
	/// other index enables CamObjects[camIndex].
	/// </summary>
	public void ChangeCam()
	{	
		camIndex++;

		if (camIndex > camN)
			camIndex = 0;
		
		foreach (GameObject go in CamObjects)
			go.SetActive(false);

		if (camIndex != 0)
			CamObjects[camIndex].SetActive(true);
		else
			MainCam.SetActive(true);
	}

	/// <summary>
	/// Enables CamObjects[camIndex] and then advances. After index 3 it restarts at 0, so
	/// successive calls show 0, 1, 2, 3, 0, 1.
	/// </summary>
	void MotionCam()
	{
		if (camIndex > 3)
		{
			camIndex = 0;
			foreach (GameObject go in CamObjects)
			{
				go.SetActive(false);
			}
			CamObjects[camIndex].SetActive(true);
		}
		else
		{
			foreach (GameObject go in CamObjects)
			{
				go.SetActive(false);
			}
			
			CamObjects[camIndex].SetActive(true);
		}
		
		camIndex++;
	}
	
	/// <summary>
	/// Flips each light on its own, so lights that are out of step stay out of step.
	/// </summary>
	public void LightsChange()
	{
		foreach (GameObject go in Lights)
		{
			go.SetActive(!go.activeSelf);
		}
	}
}

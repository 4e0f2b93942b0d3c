/*
 * Plays spoken driving prompts from one AudioSource during normal play, chosen by checks on the
 * player train's station, speed, doors and passengers. All checks share lastSpeechTime, so one
 * prompt delays all others, and the order of calls in Update decides which plays when several
 * apply. Station arrival is tracked separately so the open-doors prompt plays once per stop.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioClip startIdle;
	public AudioClip overSpeedAndStop;
	public AudioClip openDoors;
	public AudioClip stationIdle;
	public AudioClip slowDown;
	public AudioClip speedUp;

	AudioSource source;

	/// <summary>
	/// Start prompts play at most twice; prompts are spaced 5 s apart in general and 15 s apart for
	/// the overspeed warning between stations.
	/// </summary>
	int startIdleMaxCount = 2;
	int startIdleCurCount = 0;
	float startIdleDelay = 10f;
	float generalDelay = 5f;
	float lastSpeechTime;

	float stopingTimeDelay = 10f;

	float slowDownDelay = 15f;

	float lastStationIdleTime;

	float lastStopTime;
	bool STERO;

	public bool checkStart = true;

	bool anySoundPlayed;

	// Use this for initialization
	void Start () {
		if(!UserSettings.SoundEnabled)
		{
			// Destroy takes effect at the end of the frame, so the source below is still
			// configured.
			Destroy(this);
		}

		source = GetComponent<AudioSource>();
		source.playOnAwake = false;
		source.volume = UserSettings.SoundVolume;
	}

	bool onStation;
	bool isFirstTimeOnStation;

	// Update is called once per frame
	void Update () {
		if(NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal)
		{
			CheckStartIdle();
			CheckOverSpeedOnStation();
			CheckOnStationIdleDoorsClosed();
			CheckOnStationIdleDoorsOpen();


			CheckOverSpeed();
			CheckTooSlow();
		}

		// Arriving at a station re-arms isFirstTimeOnStation; this runs after the checks, so it
		// takes effect on the next frame.
		if(!onStation)
		{
			if(Train.player.currentStation != null)
			{
				onStation = true;
				isFirstTimeOnStation = true;
			}
		}
		else
		{
			if(Train.player.currentStation == null)
			{
				onStation = false;
			}
		}
	}

	bool CheckStartIdle()
	{
		if(startIdleCurCount < startIdleMaxCount && Time.timeSinceLevelLoad > lastSpeechTime + generalDelay)
		{
			// Any throttle input clears checkStart for good, which ends start prompts and enables
			// CheckTooSlow; for example, idling after load plays the prompt past 5 s and again
			// past 10 s.
			if(checkStart && Train.player.trainUserController.vertical == 0)
			{
				if(TrainSpawnManager.currentSpawner < 1)
				{
					Play(startIdle);
					lastSpeechTime = Time.timeSinceLevelLoad;
					startIdleCurCount++;
					return true;
				}
			}
			else
			{
				checkStart = false;
			}
			
		}

		return false;
	}

	bool CheckOverSpeedOnStation()
	{
		if(Time.timeSinceLevelLoad > lastSpeechTime + generalDelay && Train.player.currentStation != null &&
		   TrainSpeedControlManager.Instance.isOverSpeeding)
		{
			Play(overSpeedAndStop);
			lastSpeechTime = Time.timeSinceLevelLoad;
			return true;
		}
		return false;
	}

	bool CheckOnStationIdleDoorsClosed()
	{
		if(Time.timeSinceLevelLoad > lastSpeechTime + generalDelay && Train.player.currentStation != null &&
		   GameController.Instance.IsTrainStopped && !DoorsController.Instance.isOpenDoors())
		{
			// Prompts only when passengers need to leave or board, and only once per arrival.
			if(GameController.Instance.HasAnyHoldersToRelease() || Train.player.currentStation.HasAnyPassangersToGoToTrain())
			{
				if(isFirstTimeOnStation)
				{
					isFirstTimeOnStation = false;
					Debug.Log("open doors");
					Play(openDoors);
					lastSpeechTime = Time.timeSinceLevelLoad;
					return true;
				}
			}
		}
		return false;
	}

	bool CheckOnStationIdleDoorsOpen()
	{
		if(GameController.Instance.IsTrainStopped && DoorsController.Instance.isOpenDoors())
		{
			// Latches the time at which the stopped train's doors opened.
			if(!STERO)
			{
				STERO = true;
				lastStopTime = Time.timeSinceLevelLoad;
			}
		}
		else
		{
			STERO = false;
		}

		// With doors open and nobody left to exchange, the idle prompt repeats every 5 s while the
		// train is stopped.
		if(Time.timeSinceLevelLoad > lastSpeechTime + generalDelay && Train.player.currentStation != null &&
		   GameController.Instance.IsTrainStopped && DoorsController.Instance.isOpenDoors() 
		   && !GameController.Instance.HasAnyHoldersToRelease() && !Train.player.currentStation.HasAnyPassangersToGoToTrain())
		{
			Play(stationIdle);
			lastSpeechTime = Time.timeSinceLevelLoad;
			return true;
		}
		return false;
	}

	bool CheckOverSpeed()
	{
		if(Time.timeSinceLevelLoad > lastSpeechTime + slowDownDelay && Train.player.currentStation == null 
		   && TrainSpeedControlManager.Instance.isOverSpeeding)
		{
			Play(slowDown);
			lastSpeechTime = Time.timeSinceLevelLoad;
			return true;
		}
		return false;
	}

	bool CheckTooSlow()
	{
		if(!checkStart && Time.timeSinceLevelLoad > lastSpeechTime + generalDelay && Train.player.currentStation == null 
		   && Train.player.trainController.speed < 1)
		{
			Play(speedUp);
			lastSpeechTime = Time.timeSinceLevelLoad;
			return true;
		}
		return false;
	}

	void Play(AudioClip clip)
	{
			source.volume = UserSettings.SoundVolume;
			source.clip = clip;
			source.Play();
	}
}

/*
 * Controls one station stop. When a boundary trigger reports a train's entry, it spawns
 * passengers, shows the stop marker for the train's direction and decides how many passengers may
 * board. On exit it hides the markers and destroys its passengers. Entry and exit run as short
 * delayed coroutines that first stop each other, so only the latest one finishes. Update watches
 * the player's train to end the route at marked stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class Station : MonoBehaviour
{
         
    private const float STATION_CORUTINE_DELAY = 0.05f;

	public float ypos;



	

	

	public bool rightDoors;

    public Color gizmoColor = Color.blue;


    public bool stopForward;
    public bool stopBackward;
    /// <summary>
    /// True once the stop logic in Update has run for the current stay; cleared when the player's
    /// train is elsewhere.
    /// </summary>
    private bool stopped;

    public AudioSource arrived;

    public AudioSource ambience;

    public Transform stopPositionForward;
    public Transform stopPositionBackward;

    public Vector3 colliderPosition;
    public Vector3 colliderSize;

    public PassangerController[] passangerPrefabs;
    public Transform[] spawnPoints;
    public bool childPoints;
    private int maxPasssangersCount;
    private int minPassangersCount;
    private int currentPassangersCount;

    public bool leftDoors;
    public bool spawnSelf;

    /// <summary>
    /// Keeps the arrival sound from replaying until OnStationExit resets it.
    /// </summary>
    private bool alreadyDeparted;

    public PassangerSpawner[] spawner;

    public List<PassangerController> passangers;

    public Camera stationCamera;

	private static List<Station> _stations;

	public static List<Station> Stations {
		get {
			// The cached scene search is rebuilt when it is missing or when any cached station has
			// been destroyed, using Unity's overloaded bool test.
			if (_stations == null || _stations.Exists(s => !s)) {
				_stations = new List<Station> (FindObjectsOfType<Station> ());
			}
			return _stations;
        }
    }
	/// <summary>
	/// Sorts all station transforms by squared distance to pos and returns the closest.
	/// </summary>
	public static Station FindNearestStation(Vector3 pos) {
		List<Transform> stationTransforms = new List<Transform>();

		foreach (var item in Stations) {
			stationTransforms.Add(item.transform);
		}

		Utils.TransformDistanceCompararer comp = new Utils.TransformDistanceCompararer(pos);
		stationTransforms.Sort(comp);

		return stationTransforms[0].GetComponent<Station>();

	}
	//здесь определяеться сколько пассажиров хранится на разных видах статций для разных поездов !!!!!!!!!!
	void CheckNumberTrain(){
		// The saved train choice sets the passenger range. Integer Random.Range excludes the max,
		// so choice 0 yields 12 to 19. Any other value leaves the counts at zero, so no passengers
		// spawn.
		int playerSelect = PlayerPrefs.GetInt ("playerTrain", 0);

		switch (playerSelect) {
		case 0:
			maxPasssangersCount = 20;
			minPassangersCount = 12;
			currentPassangersCount = Random.Range(minPassangersCount,maxPasssangersCount );
			break;
		case 1: 
			maxPasssangersCount = 20;
			minPassangersCount = 15;
			currentPassangersCount = Random.Range(minPassangersCount,maxPasssangersCount );
			break;
		case 2: 
			maxPasssangersCount = 25;
			minPassangersCount = 20;
			currentPassangersCount = Random.Range(minPassangersCount,maxPasssangersCount );
			break;
		case 3: 
			maxPasssangersCount = 35;
			minPassangersCount = 20;
			currentPassangersCount = Random.Range(minPassangersCount,maxPasssangersCount );
			break;

		}

	}
	//-------------------------------------------------------------------------------------------

    void Start()
    {

        if (childPoints)
        {
            // GetComponentsInChildren also returns the station's own transform, so it becomes a
            // spawn point too.
            spawnPoints = GetComponentsInChildren<Transform>();
        }

        stopPositionForward.gameObject.SetActive(false);
        stopPositionBackward.gameObject.SetActive(false);
        alreadyDeparted = false;
		CheckNumberTrain ();   //тут мы КОНКРЕТНО ОПРЕДЕЛЯЕМ СКОЛЬКО ЛЮДЕЙ ДОЛЖНО БЫТЬ НА КАКОЙ ОСТАНОВКЕ ПОТОМУ-ЧТО ОНИ РАЗЛИЧАЮТСЯ 
    }

    void Update()
    {
        if (GameController.Instance.IsTrainStopped) {
            stopPositionForward.gameObject.SetActive (false);
            stopPositionBackward.gameObject.SetActive (false);
        }

        // Ambience plays only while this is the player's current station.
        ambience.gameObject.SetActive(Train.player.currentStation == this);

        if (Train.player.currentStation == this)
        {
            // Runs once per stay: on the first stopped frame, the route ends if this station is a
            // stop for the train's travel direction.
            if (GameController.Instance.IsTrainStopped && !stopped)
            {
                if (Train.player.trainController.follower.forward)
                {
                    if (stopForward)
                    {
                        GameController.Instance.StopTrain2();
                        TrainUserControls.tryEndRoute = true;
                    }
                }
                else
                {
                    if (stopBackward)
                    {
                        GameController.Instance.StopTrain2();
                        TrainUserControls.tryEndRoute = true;
                    }
                        
                }

                stopped = true;
            }
        } else
        {
            stopped = false;
        }

    }

    public void SpawnPassangers()
    {
        // Restarting RespawnCharacters rolls a fresh count for the next spawn, after this call
        // uses up the current one.
        StopCoroutine("RespawnCharacters");
        StartCoroutine("RespawnCharacters");
        
        if (currentPassangersCount > 0)
        {

			passangers = new List<PassangerController> ();
			
			// With no spawners, passengers are scattered in the station box at height ypos.
			if (spawner.Length < 1) {
				for (int i = 0; i < currentPassangersCount; i++) {
					Vector3 pos = transform.position + colliderPosition;

					Vector3 randomPoint = new Vector3
						(
							pos.x + Random.Range (-colliderSize.x / 2f, colliderSize.x / 2f),
							ypos,
							pos.z + Random.Range (-colliderSize.z / 2f, colliderSize.z / 2f)
							);
					var p = Instantiate (passangerPrefabs [Random.Range (0, passangerPrefabs.Length)], randomPoint, Quaternion.identity);
					p.station = this;

					passangers.Add (p);
				}
			} else {

				// spawnSelf splits the count among the spawners and the station itself. For
				// example, 20 passengers with 3 spawners gives 20/4 = 5 to each spawner and 5 in
				// the station box.
				if (spawnSelf) {

					if (spawner.Length > 0) {

						foreach (PassangerSpawner passangerSpawner in spawner) {
							passangers.AddRange (passangerSpawner.SpawnPassangers (currentPassangersCount / (spawner.Length+1), this));
						}

						currentPassangersCount = currentPassangersCount / (spawner.Length+1);

					}

					for (int i = 0; i < currentPassangersCount; i++) {

						Vector3 pos = transform.position + colliderPosition;

                        Vector3 randomPoint = new Vector3
							(
								pos.x + Random.Range (-colliderSize.x / 2f, colliderSize.x) / 2f,
								transform.position.y,
								pos.z + Random.Range (-colliderSize.z / 2f, colliderSize.z) / 2f
								);
						var p = Instantiate (passangerPrefabs [Random.Range (0, passangerPrefabs.Length)], randomPoint, Quaternion.identity);
						p.station = this;

						passangers.Add (p);
					}

				}
				else {
				
					// Otherwise only the spawners share the count, by integer division: 20 over 3
					// gives 6 each, 18 in total.
					if (spawner.Length > 0) {

						foreach (PassangerSpawner passangerSpawner in spawner) {
									
							passangers.AddRange (passangerSpawner.SpawnPassangers (currentPassangersCount / spawner.Length, this));
						}
					}
				
				}
			
			}//else

			// Parenting to the station lets KillAllPassangers find these passengers.
			foreach (var item in passangers) {
				
				item.transform.parent = this.transform;
			
			}

			// Zeroing the count means a repeat entry spawns nobody until RespawnCharacters sets a
			// new count.
			currentPassangersCount = 0;
        }
    }

    /// <summary>
    /// Waits 0 to 9 whole seconds, then rolls a new count within the range and clamps it to the
    /// max.
    /// </summary>
    IEnumerator RespawnCharacters()
    {
        yield return new WaitForSeconds(Random.Range(0,10));
        currentPassangersCount = Random.Range(minPassangersCount, maxPasssangersCount);

        if (currentPassangersCount > maxPasssangersCount)
        {
            currentPassangersCount = maxPasssangersCount;
        }
    }

    void KillAllPassangers()
    {
        PassangerController[] ps = GetComponentsInChildren<PassangerController>();

        for (int i = 0; i < ps.Length; i++)
        {
            // Each target is destroyed separately because it is created as its own GameObject, not
            // as a child of the passenger.
            Destroy(ps[i].target.gameObject);
            Destroy(ps[i].gameObject);
        }

    }

    void OnDrawGizmos()
    {
        Gizmos.color = gizmoColor;
        Gizmos.DrawWireCube(transform.position + colliderPosition, colliderSize);

    }

    void OnTriggerEnter(Collider col)
    {
        PassangerController p = col.GetComponentInParent<PassangerController>();

        // A passenger in the goindOutside state that reaches this trigger stops its walk-out and
        // rejoins this station.
        if (p && p.state == PassangerController.PState.goindOutside)
        {
            p.StopCoroutine("GoAway");
            p.GoToStation(this);
        }

    }

    public void OnStationEnter(Train t)
    {
        // Ignores event trains and entries by a train already assigned here; the sound and door
        // unlock play once per visit and only above a small volume.
        if (!t.trainController.isEventTrain && t.currentStation != this)
        {
            if (UserSettings.SoundVolume > 0.1f && !alreadyDeparted)
            {
                alreadyDeparted = true;

                arrived.enabled = true;
                arrived.volume = UserSettings.SoundVolume;
                arrived.Play();
                UIDoorsButton.lockedDoors = false;
				TrainSpeedControlManager.Instance.ticketForOut = true;
            }

            HelpSpeedUI.Instance.visibleHelp = false;
            TrainUserControls.enableOtherCams = false;

            // Stopping both coroutines first lets only the latest of enter and exit run.
            StopCoroutine("LeaveStation");
            StopCoroutine("EnterStation");

            StartCoroutine("EnterStation", t);
        }
    }

    public void OnStationExit(Train t)
    {
        if (!t.trainController.isEventTrain && t.currentStation == this)
        {
            alreadyDeparted = false;
            arrived.enabled = false;
            HelpSpeedUI.Instance.visibleHelp = true;
            TrainUserControls.enableOtherCams = true;

            StopCoroutine("EnterStation");
            StopCoroutine("LeaveStation");

            StartCoroutine("LeaveStation", t);

            TrainSpeedControlManager.Instance.TicketForOutStation();
            TrainSpeedControlManager.Instance.ticketForOut = false;
        }
    }

    /// <summary>
    /// After a short delay, it clears the train's station and hides the player's markers and
    /// recommendation. It also turns off the station camera and destroys the passengers.
    /// </summary>
    IEnumerator LeaveStation(Train t)
    {
        yield return new WaitForSeconds(STATION_CORUTINE_DELAY);

        CDebug.Log("LeaveStation " + name);
        t.currentStation = null;
        if (Train.player == t)
        {
            TrainSpeedControlManager.Instance.StopRecomendation();
            stopPositionForward.gameObject.SetActive(false);
            stopPositionBackward.gameObject.SetActive(false);
        }

        stationCamera.gameObject.SetActive(false);
        KillAllPassangers();

    }

    IEnumerator EnterStation(Train t)
    {
        yield return new WaitForSeconds(STATION_CORUTINE_DELAY);

        CDebug.Log("EnterStation " + name);

        SpawnPassangers();
        // currentStation is set here, after the delay, and only from then do Update and the
        // ambience treat this as the player's station.
        t.currentStation = this;

        if (Train.player == t)
        {
            if(t.trainController.follower.forward)
            {
                stopPositionForward.gameObject.SetActive(true);
                TrainSpeedControlManager.Instance.StartRecomendation(stopPositionForward.position);
            }
            else
            {
                stopPositionBackward.gameObject.SetActive(true);
                TrainSpeedControlManager.Instance.StartRecomendation(stopPositionBackward.position);
            }
            
        }

        GameController.Instance.MarkAllHoldersToRelease();

        // Free seats are the max minus the passengers who stay aboard. For example, max 30 with 25
        // aboard and 5 exiting gives 10, so the first 10 listed passengers may board.
        int passangersToEnter = GameController.Instance.passangersMaxCount - (GameController.Instance.passangersCountTotal - GameController.Instance.passangersToExitCount);
        int cnt = 0;
        foreach (PassangerController item in passangers)
        {
            if (cnt < passangersToEnter)
            {
                item.canGoToTrain = true;
                cnt++;
            }
        }
    }

    /// <summary>
    /// True if EnterStation allowed at least one passenger here to board.
    /// </summary>
    public bool HasAnyPassangersToGoToTrain()
    {
        foreach (PassangerController item in passangers)
        {
            if (item.canGoToTrain)
            {
                return true;
            }
        }
        return false;
    }
}

/*
 * Drives one station passenger through a small state machine. While idle outside, it wanders its
 * spawn area. Once the train is stopped with doors open, it heads for the train's nearest entry
 * point, and on arrival the train's holder takes it. It moves by steering an AI controller at a
 * private target object, which SetTarget either parents to a transform or places at a point. Every
 * enabled instance sits in the static Passangers list, which other components scan each frame.
 * Leaving the train runs GoAway and then GoToStation, which returns the passenger to idle
 * wandering.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class PassangerController : MonoBehaviour
{
    public enum PState
    {
        idleOutside,
        goingInside,
        idleInside,
        goindOutside
    }

    /// <summary>
    /// Shared registry of enabled passengers. It is created on the first OnEnable and kept current
    /// by OnEnable and OnDisable.
    /// </summary>
    public static List<PassangerController> Passangers;

    public bool canGoToTrain;

    private AICharacterControl ai;
    public Transform target;
    private Train train;

    /// <summary>
    /// Seconds between wander picks. It starts at 0 to 2 and is rerolled to 1 to 4 after each pick,
    /// because integer Random.Range excludes its max.
    /// </summary>
    public float idleDelay;
    private float idleLastTime;

    private float dist;

    /// <summary>
    /// Set once this passenger commits to boarding so Update does not call GoInside again; it is
    /// cleared if the doors close mid-walk.
    /// </summary>
    private bool taken;

    /// <summary>
    /// Area to wander in; when null, the station's box (colliderPosition, colliderSize) is used
    /// instead.
    /// </summary>
    public Collider col;

    public Station station;

    public PState state;

    private Vector3 lastPosition;

    public Transform exitPoint;
    public bool exitPointReached;

    void OnEnable()
    {
        if (Passangers == null)
        {
            Passangers = new List<PassangerController>();
        }
        Passangers.Add(this);
    }



    void OnDisable()
    {
        Passangers.Remove(this);
    }

    void Awake()
    {
        ai = GetComponent<AICharacterControl>();
        // The AI stays off until the first wander pick in Update turns it on.
        ai.enabled = false;

        // An empty object serves as the movement target; every SetTarget call steers the AI by
        // moving or reparenting it.
        GameObject go = new GameObject();
        target = go.transform;

        ai.SetTarget(target);

    }

    // Use this for initialization
    void Start()
    {

        idleDelay = Random.Range(0, 3);

        // The rigidbody is frozen 0.2 s after start and released again at 2 s.
        Invoke("Hold", 0.2f);
        Invoke("Active", 2f);
    }

    void Hold()
    {
        GetComponent<Rigidbody>().isKinematic = true;
    }

    void Active()
    {
        GetComponent<Rigidbody>().isKinematic = false;
    }

    public void SetTarget(Transform t)
    {
        // Parenting with zero local position makes the target ride along with t, such as a moving
        // train entry point.
        target.parent = null;
        target.parent = t;
        target.localPosition = Vector3.zero;
    }

    void SetTarget(Vector3 pos)
    {
        target.parent = null;
        target.position = pos;
    }

    void GoInside()
    {

        // Only an idle-outside passenger can start boarding. The entry point comes from
        // GameController, and its parent Train is stored for OnReach.
        if (state == PState.idleOutside)
        {
            taken = true;

            state = PState.goingInside;

            var nearestTarget = GameController.Instance.GetNearestTarget(transform.position);

            SetTarget(nearestTarget);

            train = nearestTarget.GetComponentInParent<Train>();
        }
    }
	void Update ()
	{

		if (TrainUserControls.CanMove) {
			if (canGoToTrain && !taken && GameController.Instance.IsTrainStopped && DoorsController.Instance.isOpenDoors ()) {
				GoInside ();
			}

			// Once inside, Disable freezes the passenger if its local position lies closer to
			// lastPosition than a fifteenth of the agent speed or farther than the full speed. For
			// example, speed 3 gives bounds 0.2 and 3. Without an agent it is frozen at once.
			if (state == PState.idleInside) {
				if (ai.agent) {
					if ((transform.localPosition - lastPosition).magnitude < ai.agent.speed / 15f ||
							(transform.localPosition - lastPosition).magnitude > ai.agent.speed) {
						Disable ();
					}
				} else {

					Disable ();
				}
			}

			// Closing the doors mid-walk aborts boarding: the target goes back to a random spot,
			// and the passenger can be chosen again.
			if (state == PState.goingInside && !DoorsController.Instance.isOpenDoors ()) {
				SetTarget (GetTargetPosition ());

				state = PState.idleOutside;
				taken = false;
			}

			// Wander tick: every idleDelay seconds the AI is switched on, and either boarding
			// starts or a new random spot is chosen.
			if (state == PState.idleOutside && Time.timeSinceLevelLoad > idleLastTime + idleDelay) {
				idleLastTime = Time.timeSinceLevelLoad;
				idleDelay = Random.Range (1, 5);

				var randomPoint = GetTargetPosition ();

				ai.enabled = true;

				if (canGoToTrain && !taken) {
					GoInside ();
				} else {
					SetTarget (randomPoint);
				}
			}
		}
    }

    /// <summary>
    /// Picks a random point in col's bounds or in the station box, then sets y to the passenger's
    /// own height so the target stays on its floor level.
    /// </summary>
    private Vector3 GetTargetPosition()
    {
        Vector3 randomPoint;

        if (col)
        {
            randomPoint = Utils.GetRandomPositionInsideCollider(col);
        }
        else
        {

            var stationPos = station.transform.position + station.colliderPosition;
            randomPoint = new Vector3(stationPos.x + Random.Range(-station.colliderSize.x / 2f, station.colliderSize.x / 2f),
                    stationPos.y + Random.Range(-station.colliderSize.y / 2f, station.colliderSize.y / 2f),
                    stationPos.z + Random.Range(-station.colliderSize.z / 2f, station.colliderSize.z / 2f));
        }


        randomPoint.y = transform.position.y;

        return randomPoint;
    }

    void Enable()
    {
        if (ai.agent)
        {
            ai.agent.enabled = true;

        }
        GetComponent<Rigidbody>().isKinematic = false;
        ai.character.enabled = true;
        ai.character.GetComponent<Animator>().enabled = true;
        ai.GetComponent<Collider>().enabled = true;
        ai.enabled = true;
    }

    /// <summary>
    /// Enable and Disable switch the agent, physics, character, animator, collider and AI together;
    /// after Disable the passenger is inert.
    /// </summary>
    void Disable()
    {
        if (ai.agent)
        {
            ai.agent.enabled = false;

        }
        GetComponent<Rigidbody>().isKinematic = true;
        ai.character.enabled = false;
        ai.character.GetComponent<Animator>().enabled = false;
        ai.GetComponent<Collider>().enabled = false;
        ai.enabled = false;
    }

    public void OnReach()
    {
        // Counts only while boarding, so later reach events are ignored; the passenger moves from
        // the station's list to the train's holder.
        if (state == PState.goingInside)
        {
            state = PState.idleInside;
            train.holder.OnPassangerComes(this);
            station.passangers.Remove(this);

        }
    }

    /// <summary>
    /// Coroutine that re-enables movement and follows exit. Each frame it checks whether the
    /// passenger is within 0.5 units, and once it is, it hands off to GoToStation and the loop
    /// ends.
    /// </summary>
    public IEnumerator GoAway(Transform exit)
    {
        Enable();
        exitPoint = exit;

        SetTarget(exitPoint);

        while(!exitPointReached)
        {
            if ((exitPoint.position - transform.position).magnitude < 0.5f)
            {
                exitPointReached = true;
                GoToStation(station);
            }
            yield return null;
        }


    }

    public void GoToStation(Station station)
    {
        List<Transform> pointList = new List<Transform>(station.spawnPoints) ;
        Utils.TransformDistanceCompararer comp = new Utils.TransformDistanceCompararer(transform.position);
        pointList.Sort(comp);

        // The target is first attached to the nearest spawn point (the list is sorted nearest
        // first); the final SetTarget with a random point unparents and replaces it.
        SetTarget(pointList[0]);
		
		//GetClosestSpawner

		if (station.spawner.Length > 0) {

			List<Transform> spawners = new List<Transform> ();

			foreach (PassangerSpawner passangerSpawner in station.spawner)
			{
				spawners.Add (passangerSpawner.transform);
			}

			spawners.Sort (

					delegate (Transform c1, Transform c2)
					{

							return (transform.position - c1.position).sqrMagnitude.CompareTo ((transform.position - c2.position).sqrMagnitude);

					}


			);

			// The closest spawner's collider becomes the wander area; with no spawners, col is
			// cleared so the station box is used.
			var closestSpawner = spawners [0].GetComponent<PassangerSpawner> ();

            col = closestSpawner.col;

        }
	else {
            col = null;
        };

        SetTarget(GetTargetPosition());
        state = PState.idleOutside;
    }
}

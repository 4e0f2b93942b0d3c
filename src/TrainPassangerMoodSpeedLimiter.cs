/*
 * While the player's train stays in this trigger, sets its mood speed limit to this zone's value
 * and flags a turn; on exit the default limit returns and the flag clears.
 */
using UnityEngine;

[RequireComponent(typeof (Collider))]
public class TrainPassangerMoodSpeedLimiter : MonoBehaviour
{
    public float speedLimit;

    void OnTriggerStay(Collider col)
    {
        Train train = col.GetComponentInParent<Train>();
        if (train == Train.player)
        {
            train.mood.speedLimit = speedLimit;
            train.mood.isTurn = true;
        }
    }

    void OnTriggerExit(Collider col)
    {
        Train train = col.GetComponentInParent<Train>();
        if (train == Train.player)
        {
            train.mood.speedLimit = train.mood.defaultSpeedLimit;
            train.mood.isTurn = false;
        }
    }

}

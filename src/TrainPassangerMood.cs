/*
 * Samples the player's train speed every delay seconds and resets the passenger mood to Normal
 * once moodDelay seconds pass after lastMoodChange; speedLimit starts at defaultSpeedLimit and
 * trigger zones change it.
 */
using UnityEngine;

public class TrainPassangerMood : MonoBehaviour
{
    public enum PassangerMood
    {
        VeryLeft,
        Left,
        Normal,
        Right,
        VeryRight
    }

    public float delay = 1;
    public float delta = 5;
    [HideInInspector] public float speedLimit;
    public float defaultSpeedLimit = 110;
    public float turnDelta = 3;//max speed diff on turn
    public float moodDelay = 5;
    public bool isTurn;

    public PassangerMood currentPassangersMood;

    private Train train;
    private float lastSpeedValue;
    private float lastTimeCheckedSpeed;
    private float lastMoodChange;

    void Start()
    {
        train = GetComponent<Train>();
        speedLimit = defaultSpeedLimit;
    }

    void Update()
    {
        if (Time.timeSinceLevelLoad > lastTimeCheckedSpeed + delay)
        {
            lastTimeCheckedSpeed = Time.timeSinceLevelLoad;
            lastSpeedValue = train.trainController.speed;
        }

        CheckFastAccel();
        if (Time.timeSinceLevelLoad > lastMoodChange + moodDelay)
        {
            // Setting lastMoodChange to infinity stops this reset from repeating until a new mood
            // change time is stored.
            lastMoodChange = float.PositiveInfinity;
            currentPassangersMood = PassangerMood.Normal;
        }
    }

    private void CheckFastAccel()
    {
        // A rise of more than delta (5 by default) over the last sample, such as 40 to 46,
        // restarts sampling from the current speed and time.
        if (train.trainController.speed - lastSpeedValue > delta)
        {
            lastTimeCheckedSpeed = Time.timeSinceLevelLoad;
            lastSpeedValue = train.trainController.speed;
        }
    }

    private void CheckFastBreake()
    {
        if (train.trainController.speed - lastSpeedValue > delta)
        {
        }
    }
}

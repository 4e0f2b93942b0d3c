/*
 * Runs a reward cooldown. Set stores the current local time field by field in PlayerPrefs and
 * marks the timer active; timerActivate swaps the button for the countdown and starts checkTime
 * once per second. checkTime shows the seconds left of secondsLeft as h:m:s and, when they run
 * out, restores the button, stops repeating and clears the active flag. Start resumes a countdown
 * left active from an earlier session.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Random = UnityEngine.Random;

public class timerContent : MonoBehaviour
{
    public GameObject ActiveButton;
    public GameObject TimerObj;
    public Text textTimer;
    public static timerContent Instance = null;
    private int hour, minutes, seconds;
    private DateTime dt;
    private DateTime dt2;
    public int secondsLeft = 3600;

    public static bool enabledTimer;

    void Start()
    {
        Instance = this;
        if (PlayerPrefs.GetInt("timerReward", 0) == 1)
        {
            ActiveButton.SetActive(false);
            TimerObj.SetActive(true);
            // The stored fields rebuild the start time to the whole second; Set must have run
            // first, because the default zeros are not a valid date.
            dt = new DateTime(PlayerPrefs.GetInt("yr"), PlayerPrefs.GetInt("mh"), PlayerPrefs.GetInt("dy"),
                              PlayerPrefs.GetInt("hr"),
                              PlayerPrefs.GetInt("me"), PlayerPrefs.GetInt("sd"));
            dt2 = DateTime.Now;
            hour = (int)(dt2 - dt).TotalHours;

            minutes = (int)((dt2 - dt).TotalMinutes - 60 * hour);
            seconds = (int)((dt2 - dt).TotalSeconds - 60 * minutes);

            InvokeRepeating("checkTime", 0, 1);
        }
    }

    void checkTime()
    {
        dt2 = DateTime.Now;
        hour = (int)(dt2 - dt).TotalHours;
        minutes = (int)((dt2 - dt).TotalMinutes - 60 * hour);
        seconds = (int)((dt2 - dt).TotalSeconds - 60 * hour * 60 - (minutes * 60));

        // Example: secondsLeft 3600 with 1000 seconds elapsed gives 2600, shown as 0:43:20, with
        // no zero padding.
        int revtime = secondsLeft - (int)(dt2 - dt).TotalSeconds;

        if (revtime > 0)
        {
            int h = revtime / 3600;
            int m = (revtime %3600) / 60;
            int s = revtime - (h * 3600) - (m * 60);
            textTimer.text = h + ":" + m + ":" + s;
        }
        else
        {
            textTimer.enabled = false;
            ActiveButton.SetActive(true);
            TimerObj.SetActive(false);
            // CancelInvoke with no argument stops every invoke on this component, which here is
            // checkTime.
            CancelInvoke();
            PlayerPrefs.SetInt("timerReward", 0);
            PlayerPrefs.Save();
        }
    }

    public void Set()
    {
        PlayerPrefs.SetInt("yr", DateTime.Now.Year);
        PlayerPrefs.SetInt("mh", DateTime.Now.Month);
        PlayerPrefs.SetInt("dy", DateTime.Now.Day);
        PlayerPrefs.SetInt("hr", DateTime.Now.Hour);
        PlayerPrefs.SetInt("me", DateTime.Now.Minute);
        PlayerPrefs.SetInt("sd", DateTime.Now.Second);
        PlayerPrefs.SetInt("timerReward", 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Call after Set, which writes the start time this reads.
    /// </summary>
    public void timerActivate()
    {
        ActiveButton.SetActive(false);
        TimerObj.SetActive(true);
        textTimer.enabled = true;
        dt = new DateTime(PlayerPrefs.GetInt("yr"), PlayerPrefs.GetInt("mh"), PlayerPrefs.GetInt("dy"),
                          PlayerPrefs.GetInt("hr"),
                          PlayerPrefs.GetInt("me"), PlayerPrefs.GetInt("sd"));
        dt2 = DateTime.Now;
        hour = (int)(dt2 - dt).TotalHours;

        minutes = (int)((dt2 - dt).TotalMinutes - 60 * hour);
        seconds = (int)((dt2 - dt).TotalSeconds - 60 * minutes);

        InvokeRepeating("checkTime", 0, 1);
    }
}

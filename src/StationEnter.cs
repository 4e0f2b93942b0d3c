/*
 * A trigger at a station boundary that tells its station when a train enters or leaves, and fades
 * the scene's ambient light and fog. A hit counts as an entry when the enter flag matches the
 * train's travel direction and as an exit otherwise, so one trigger serves both directions.
 */
using UnityEngine;
using System.Collections;

public class StationEnter : MonoBehaviour {

    public bool enter;
	public Station station;
    public bool isParent;
    private float target;
    private float target2;
    private float duration = 1.0f;

    // Use this for initialization
    void Start () {
        target = 0.0001f;
        target2 = 0.0f;
        if (isParent)
        {
			// With isParent set, the station is taken from the parent chain.
			station = GetComponentInParent<Station>();
            
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}


    void OnTriggerEnter(Collider col)
    {
        Train t = col.GetComponentInParent<Train>();

		TargetChangerMain targetChanger = col.GetComponent <TargetChangerMain>();

		// Colliders carrying TargetChangerMain are skipped.
		if (t && !targetChanger)
        {
            if (enter == t.trainController.follower.forward)
            {
                station.OnStationEnter(t);

				// The shared access flag makes the fade happen once per transition: entering
				// darkens to ambient 0, and leaving restores 0.35 with fog 0.035.
				if (TrainSpeedControlManager.Instance.access)
				{
					TrainSpeedControlManager.Instance.access = false;
					target = 0.0f;
					target2 = 0.0001f;
                    SoundPlayer.Instance.Play("trainOut", 0.8f);
					StartCoroutine("Lerp");
				}

            } else
            {
                station.OnStationExit(t);
                UIDoorsButton.lockedDoors = false;
                TrainSpeedControlManager.Instance.outOfStation = false;

                if (!TrainSpeedControlManager.Instance.access)
                {
					TrainSpeedControlManager.Instance.access = true;
					target = 0.35f;
					target2 = 0.035f;
                    StartCoroutine("Lerp");
                }
            }
        }
    }


    /// <summary>
    /// Blends from the current values to the targets over duration seconds as t rises from 0 to 1,
    /// then sets the exact targets.
    /// </summary>
    IEnumerator Lerp() {

        float end = Time.time + duration;
		float startNum = RenderSettings.ambientIntensity;
		float startNum2 = RenderSettings.fogDensity;
        while (Time.time < end)
        {
            float t = (end - Time.time) / duration;
            t = 1.0f - t;
			RenderSettings.ambientIntensity = Mathf.Lerp(startNum, target, t);
			RenderSettings.fogDensity = Mathf.Lerp(startNum2, target2, t);
            yield return null;
        }
		RenderSettings.ambientIntensity = target;
		RenderSettings.fogDensity = target2;

    }
}

/*
 * Drives a hold-to-sound horn: PlayClip loops hornSource, adds a short SoundPlayer cue and shows
 * the pressed widget, while Release lets the loop fade out and stops it 2 s later.
 */
using UnityEngine;
using System.Collections;

public class Horn : MonoBehaviour {
	
	public AudioSource hornSource;
	public AudioClip[] clip;
	public UIWidget pressed;
	float firstTapTime;
	private bool isTaping;
	private float longTapTime = 0.5f;

	private float duration = 0.5f; //how long we're going to lerp for, this is in seconds

	
	// Use this for initialization
	void Start () {
		
	}
	
	public void PlayClip()
	{
		if(UserSettings.SoundEnabled)
		{
			hornSource.volume = UserSettings.SoundVolume;
			SoundPlayer.Instance.Play("horn", 0.3f);
			// Cancelling a running fade and a pending Stop lets a press during the release tail
			// restart cleanly at full volume.
			StopCoroutine("Lerp");
			CancelInvoke("Stop");
			hornSource.loop = true;
			hornSource.Play();
		}

		pressed.alpha = 1f;
	}

	public void Release()
	{
		hornSource.loop = false;
		StartCoroutine("Lerp");
		Invoke("Stop", 2f);
	}

	void Stop()
	{
		if(hornSource.isPlaying)
			hornSource.Stop();
	}


	/// <summary>
	/// Fades from the settings volume to zero over duration; t runs from 0 to 1, so 0.25 s into a
	/// 0.5 s fade the volume is half. The fade ends early once the source stops.
	/// </summary>
	IEnumerator Lerp()
	{
		float end = Time.time + duration; //when to end the loop
		float startNum = UserSettings.SoundVolume;
		if(hornSource.isPlaying)
		{
			while(Time.time < end)
			{
				if(hornSource.isPlaying)
				{
					float t = (end - Time.time) / duration;
					t = 1.0f - t;
					hornSource.volume = Mathf.Lerp(startNum, 0, t);
					yield return null;
				}
				else
				{
					break;
				}
			}
		}
	}
}

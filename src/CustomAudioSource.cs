/*
 * Plays the required AudioSource under game settings. It follows UserSettings sound toggle and
 * volume events, can start after a delay or on demand, and can replay a random clip from
 * LoopSounds on a timer. It pauses itself while NGameMenu is in its pause, loss or win state.
 * Pause records in needToContinue whether anything was playing or scheduled, so Resume can start
 * it again.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CustomAudioSource : MonoBehaviour {

	public float DelayedStart = 0f;

	public bool AutoPlay = true;

	public bool ForceSpartialBlend = true;

	public bool DestroyOnEnd = false;

	public bool MuteOnPause = true;

    public bool MuteOnEnd = true;

	[Header("Loop")]
	public bool CustomLoop = false;

	public float LoopInterval = 0f;

	public AudioClip[] LoopSounds;

	private AudioSource source;

	/// <summary>
	/// Volume set in the inspector, multiplied by UserSettings.SoundVolume whenever the volume is
	/// reapplied.
	/// </summary>
	private float preferredVolume;

	private bool needToContinue = false;

	void Start () {
		source = GetComponent<AudioSource>();
		if (source) {
			preferredVolume = source.volume;
			if (ForceSpartialBlend) {
				source.spatialBlend = 1f;
			}
			Subscribe();
			if (AutoPlay) {
				if (DelayedStart > 0f) {
					// The source stays disabled until the delayed Play_Internal runs.
					source.enabled = false;
					Invoke ("Play_Internal", DelayedStart);
				} else {
					Play_Internal();
				}
			} else {
				source.enabled = false;
			}

		} else {
			Destroy(this);
		}
	}
	
	/// <summary>
	/// Pairs with Subscribe in Start, so the handlers are detached whenever the component is
	/// disabled.
	/// </summary>
	void OnDisable() {
		Unsubscribe();
	}

	void Subscribe() {
		UserSettings.SoundVolumeChanged += HandleSoundVolumeChanged;
		UserSettings.SoundChanged += HandleSoundChanged;
	}

	void HandleSoundVolumeChanged ()
	{
		source.volume = preferredVolume * UserSettings.SoundVolume;
	}

	void Unsubscribe() {
		UserSettings.SoundChanged -= HandleSoundChanged;
		UserSettings.SoundVolumeChanged -= HandleSoundVolumeChanged;
	}

	void HandleSoundChanged ()
	{
		source.enabled = UserSettings.SoundEnabled;
	}

	void Update () {
        if (NGameMenu.Instance)
        {
            if (NGameMenu.Instance.State != NGameMenu.NGameMenuState.Normal)
            {
                // Pause runs every frame while a matching state lasts, and needToContinue keeps
                // its value until Resume fires on the first Normal frame.
                if (MuteOnPause && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Pause
                            || MuteOnEnd && (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Loss
                            || NGameMenu.Instance.State == NGameMenu.NGameMenuState.Win)) {
                    Pause();
                }
            }
            else if (needToContinue)
            {
                Resume();
            }

            source.volume = preferredVolume * UserSettings.SoundVolume;
        }
	}

	public void Play() {
		if (DelayedStart > 0f) {
			Invoke ("Play_Internal", DelayedStart);
		} else {
			Play_Internal();
		}
	}

	private void Play_Internal() {
		if (UserSettings.SoundEnabled)
		{
			if (CustomLoop && LoopSounds.Length > 0) {
				source.clip = LoopSounds[Random.Range(0,LoopSounds.Length)];
			}
			source.enabled = true;
			source.Play();
		} else {
			source.enabled = false;
		}

		if (CustomLoop) {
			// Play adds DelayedStart again, so with DelayedStart 2 and LoopInterval 5 each new
			// clip starts 7 seconds after the previous one.
			Invoke ("Play", LoopInterval);
		} else if (DestroyOnEnd) {
			// Destroys the object one second after the clip's length, counted from this start.
			Destroy(gameObject, source.clip.length + 1f);
		}
	}

	public void Stop() {
		CancelInvoke ("Play");
		if (!source) {
			source = GetComponent<AudioSource>();
		}
		source.Stop();
		if (DestroyOnEnd) {
			Destroy(gameObject);
		}
	}

	public void Pause() {
		// A custom loop waiting for its next clip continues after Resume as well.
		if (IsInvoking ("Play")) {
			needToContinue = true;
		}
		CancelInvoke ("Play");
        if (!source)
        {
            source = GetComponent<AudioSource>();
        }
		if (source.isPlaying) {
			needToContinue = true;
		}
		source.Pause();
	}

	public void Resume() {
		if (!source) {
			source = GetComponent<AudioSource>();
		}
		source.volume = preferredVolume * UserSettings.SoundVolume;
		if (needToContinue) {
			needToContinue = false;
			// Play_Internal is called directly, so Resume skips DelayedStart and, with CustomLoop,
			// schedules the next clip anew.
			Play_Internal();
		}
	}
}

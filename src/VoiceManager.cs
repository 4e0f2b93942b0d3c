/*
 * Records a microphone clip at a station and plays it back. A click in rec starts a take and
 * enters wait, and PopUpEnd moves wait to listen. A click in listen or a ten-second timer ends the
 * take and replays it if it lasted over two seconds. Music and sound volumes drop to 0.25 while
 * recording.
 */
using UnityEngine;


public class VoiceManager : MonoBehaviour
{
	public static VoiceManager Instance;

	public TweenTransform tweenActive;
	public TweenAlpha tweenAlpha;
	public TweenAlpha mainTween;
	
	public GameObject MicObj;
	
	public enum StateRec {wait, rec, listen}; //переменное состояние соотнесенное со статусом
	private StateRec stateStatus;
	
	private AudioSource voice;
	
	private bool recording;
	
	private float timeRec;
	private string deviceName = string.Empty;

	private float soundVol;
	private float musicVol;

	private int prevPosition;

	public bool isStation;
	

	private void Awake() {
		// Each Awake overwrites Instance, so the latest one wins.
		Instance = this;
		isStation = false;
	}

	void Start()
	{
		voice = GetComponent<AudioSource>();
		recording = false;
		timeRec = 0.0f;
		stateStatus = StateRec.rec; //первоначально не кликнутая кнопка
		soundVol = UserSettings.SoundVolume;
		musicVol = UserSettings.MusicVolume;
	}

	void Update()
	{
		if (recording )
		{
			timeRec+= Time.deltaTime;
		}
	}
	
	
	//main method!
	public void ClickRecord()
	{
		if (isStation) {
			switch (stateStatus)
			{
				case StateRec.wait:
				break;
				case StateRec.rec:
					RecMethod();
				break;
				case StateRec.listen:
					ListenMethod();
				break;
			}
		}
	}

	public void PopUpEnd() {
		if (stateStatus == StateRec.wait) {
			stateStatus = StateRec.listen;
		}
	}

	void RecMethod()
	{
		// A pending or running playback of the previous take is stopped before recording over the
		// clip.
		CancelInvoke("Stop");
		Stop();
		stateStatus = StateRec.wait;
		recording = true;
		timeRec = 0.0f;
		tweenActive.PlayForward();
		tweenAlpha.PlayForward();
		CheckVolumes (true);
		
		// Non-looping ten-second clip at 5000 Hz from the default device; ListenAuto ends the take
		// when the clip is full.
		voice.clip = Microphone.Start(deviceName, false, 10, 5000);
		Invoke ("ListenAuto", 10.0f);
	}

	void ListenMethod()
	{
		CancelInvoke("ListenAuto");
		CheckVolumes (false);
		stateStatus = StateRec.rec;
		recording = false;
		tweenActive.PlayReverse();
		tweenAlpha.PlayReverse();
		Microphone.End(deviceName);
		
		// timeRec grows in Update only while recording, and playback is cut after the same span,
		// so a 4 second take plays 4 seconds of the 10 second clip.
		if (timeRec > 2.0f)
		{
			voice.Play();
			Invoke("Stop",timeRec);
			timeRec = 0.0f;
		}
	}

	/// <summary>
	/// The ten-second timeout path; it matches ListenMethod except that there is no ListenAuto call
	/// left to cancel.
	/// </summary>
	void ListenAuto() {
		CheckVolumes (false);
		stateStatus = StateRec.rec;
		recording = false;
		tweenActive.PlayReverse();
		tweenAlpha.PlayReverse();
		Microphone.End(deviceName);
		
		if (timeRec > 2.0f)
		{
			voice.Play();
			Invoke("Stop",timeRec);
			timeRec = 0.0f;
		}
	}

	void Stop() {
		if (voice.isPlaying) {
			voice.Stop();
			// Restores the volumes saved at recording start, but only when playback was still
			// running.
			CheckVolumes (false);
			voice.clip = null;
		}
	}

	void CheckVolumes(bool rec) {
		if (rec) {
			soundVol = UserSettings.SoundVolume;
			musicVol = UserSettings.MusicVolume;
			// Only enabled channels are lowered, but restoring sets both saved volumes.
			if (UserSettings.MusicEnabled) {
				UserSettings.SetMusicVolume (0.25f);
			}
			if (UserSettings.SoundEnabled) {
				UserSettings.SetSoundVolume (0.25f);
			}
		} else {
			UserSettings.SetMusicVolume (musicVol);
			UserSettings.SetSoundVolume (soundVol);
		}
	}

	public void VoiceButtonStatus() {
		if (isStation) {
			CDebug.Log ("Вызвали");
			MicObj.SetActive(true);
			mainTween.PlayForward();
		} else {
			mainTween.PlayReverse();
			Invoke ("Disable",1.0f);
		}
	}

	void Disable() {
		MicObj.SetActive(false);
	}
}

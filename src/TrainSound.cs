/*
 * Plays a looping engine sound chosen by the saved playerTrain index, and scales its volume and
 * pitch with the player's speed.
 */
using UnityEngine;

public class TrainSound : MonoBehaviour {

	AudioSource source;
	
	int soundTrain;
	public AudioClip [] clip = new AudioClip [4];

	void Awake (){
		soundTrain = PlayerPrefs.GetInt("playerTrain", 0);

		source = gameObject.AddComponent <AudioSource>();
	
		// Indexes outside 0 to 3 leave the clip unset.
		switch (soundTrain){
			case 0:
				source.clip = clip[0];
				break;
			case 1:
				source.clip = clip[1];
				break;
			case 2:
				source.clip = clip[2];
				break;
			case 3:
				source.clip = clip[3];
				break;
		}
		source.playOnAwake = false;
		source.loop = true;
		source.volume = UserSettings.SoundVolume;
		source.Play();
	}
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		var speed = Train.player.trainController.speed / Train.player.trainController.maxSpeed;
		source.volume = speed * UserSettings.SoundVolume;
		// Pitch runs from 1 at rest to 1.33 at max speed; at half speed the volume is half the
		// setting and the pitch is about 1.17.
		source.pitch = 1 + speed * 0.33f;

		if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal){
			source.mute = false;
		}
		else{
			source.mute = true;
		}

		if (!UserSettings.SoundEnabled){
			source.mute = true;
		}
	}
}

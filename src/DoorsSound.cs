using UnityEngine;

public class DoorsSound : MonoBehaviour {

	public static DoorsSound Instance;

	public AudioSource open;
	public AudioSource close;

	void Awake()
	{
		if(Instance)
		{
			Destroy(this);
		}
		else
		{
			Instance = this;
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void PlayOpen()
	{
		open.volume = UserSettings.SoundVolume;
		open.Play();
	}

	public void PlayClose()
	{
		close.volume = UserSettings.SoundVolume;
		close.Play();
	}
}

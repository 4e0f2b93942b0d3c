/*
 * Keeps one persistent menu-music object whose child sources fade to silence outside the "menu"
 * scene and back to their starting volumes, scaled by the sound setting, inside it.
 */
using UnityEngine;

public class MenuMusic : MonoBehaviour {

	public static MenuMusic Instance;

	AudioSource[] sources;
	float[] defaultVolumes;

	int menuLevel;

	void Awake()
	{
		if(Instance)
		{
			Destroy(gameObject);
		}
		else
		{
			Instance = this;
		}
		DontDestroyOnLoad(gameObject);
	}

	// Use this for initialization
	void Start () {
		sources = GetComponentsInChildren<AudioSource>();

		defaultVolumes = new float[sources.Length];

		for(int i = 0; i < sources.Length; i++)
		{
			defaultVolumes[i] = sources[i].volume;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Application.loadedLevelName != "menu")
		{
			foreach(AudioSource source in sources)
			{
				// Each frame closes a fraction of the gap: with a 0.02 s frame that is 1% here,
				// against 5% when fading back in below.
				source.volume = Mathf.Lerp(source.volume, 0, RealTime.deltaTime * 0.5f);
			}
		}
		else
		{
			for(int i = 0; i < sources.Length; i++)
			{
				sources[i].volume = Mathf.Lerp(sources[i].volume, defaultVolumes[i] * UserSettings.SoundVolume, RealTime.deltaTime * 2.5f);
			}
		}
	}
}

using UnityEngine;

public class MusicPlayerFix : MonoBehaviour {

	public float vol;

	private static MusicPlayerFix fixxer;

	// Use this for initialization
	void Start () {
		if(fixxer)
		{
			Destroy(this);
		}
		else
		{
			fixxer = this;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(vol > 0)
		{
			MusicPlayer.Instance.GetComponent<AudioSource>().volume = vol;
		}
	}
}

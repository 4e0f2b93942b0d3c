/*
 * Fades the required AudioSource's volume linearly from From to To over FadeTime seconds. It then
 * sets To, optionally stops playback, and destroys or disables itself.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioFader : MonoBehaviour {

	public bool DestroyOnEnd = true;

	public bool StopOnEnd;

	public float From;

	public float To;

	public float FadeTime = 1.5f;

	AudioSource s;

	float timer = 0;

	void Start () {
		s = GetComponent<AudioSource>();
		s.volume = From;
		enabled = true;
	}
	
	void Update () {
		// When deltaTime is zero, as with a zero time scale, the fixed timestep is used so the
		// fade still advances.
		Process(Time.deltaTime == 0f ? Time.fixedDeltaTime : Time.deltaTime);
	}

	private void Process (float delta)
	{
		if (timer > FadeTime) {
			s.volume = To;
			if (StopOnEnd) {
				s.Stop();			
			}
			if (DestroyOnEnd) {
				Destroy(this);
			} else {
				enabled = false;
			}
		} else {
			s.volume = Mathf.Lerp (From, To, timer / FadeTime);
			timer += delta;
		}
	}
}

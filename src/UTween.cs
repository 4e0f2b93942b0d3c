/*
 * Base for simple tweens. While the component is enabled and Duration is positive, a coroutine
 * calls Effect each frame with elapsed time from 0 up toward Duration, and subclasses map that
 * time to a property. Once plays a single pass and Loop restarts from zero. PingPong also runs
 * back down to zero before repeating. unscaledTime picks the clock.
 */
using UnityEngine;
using System.Collections;

public abstract class UTween : MonoBehaviour {
	public enum Style{ Once, Loop, PingPong}
	public bool unscaledTime;
	public Style PlayStyle;
	public float Duration = 1;

	void OnEnable()
	{
		if(Duration > 0)
		{
			// Started by name so OnDisable can stop it by the same name; re-enabling restarts from
			// zero.
			StartCoroutine("EffectCoroutine");
		}
	}
	
	void OnDisable()
	{
		StopCoroutine("EffectCoroutine");
	}
	
	IEnumerator EffectCoroutine()
	{
		do
		{
			Effect(0);
			if (unscaledTime) {
				float temp = 0;
				while(temp < Duration)
				{
					yield return new WaitForEndOfFrame();
					// Effect gets the time before this frame's delta is added, so the last forward
					// call stays below Duration.
					Effect(temp);
					temp += Time.unscaledDeltaTime;
				}
			} else {
				float temp = 0;
				while(temp < Duration)
				{
					yield return new WaitForEndOfFrame();
					Effect(temp);
					temp += Time.deltaTime;
				}
			}

			if(PlayStyle == Style.PingPong)
			{
				if (unscaledTime) {
					float temp = Duration;
					while (temp >= 0) {
						yield return new WaitForEndOfFrame ();
						Effect (temp);
						temp -= Time.unscaledDeltaTime;
					}
				} else {
					float temp = Duration;
					while (temp >= 0) {
						yield return new WaitForEndOfFrame ();
						Effect (temp);
						temp -= Time.deltaTime;
					}
				}
			}
			
		}while(PlayStyle != Style.Once);
	}
	
	protected abstract void Effect(float time);
}

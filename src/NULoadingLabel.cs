/*
 * Animates trailing dots on an enabled Text, adding one every Interval seconds up to MaxDots and
 * then returning to the bare text.
 */
using UnityEngine;
using UnityEngine.UI;

public class NULoadingLabel : MonoBehaviour {

	Text text;
	public float MaxDots = 3;

	public float Interval = 0.33f;
	int dots = 0;
	string original_value = default(string);
	float timer = 0;
	
	// Use this for initialization
	void Start () {
		text = GetComponent<Text>();
		timer = Interval;
	}
	
	// Update is called once per frame
	void Update () {
		if (text.enabled)
        {
			if (timer > Interval)
            {
				timer = 0;
				if (dots == 0)
				{
					original_value = text.text;
				}
				// With MaxDots 3 and base text Loading, successive ticks show Loading., Loading..,
				// Loading..., then Loading, and repeat.
				if (dots == MaxDots)
				{
					dots = 0;
					text.text = original_value;
				}
				else
				{
					dots++;
				}

				text.text = original_value;
				for (int i = 0; i < dots; i++)
				{
					text.text += ".";
				}
				
			} else
            {
				timer += Time.deltaTime;
			}
		}
	}
}

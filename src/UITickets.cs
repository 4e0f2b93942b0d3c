/*
 * Writes GameController's tickets over maxTickets to an NGUI label each frame. With lightsOn set,
 * it shows that texture when the count changes and tints the label and its outline toward the
 * over-speed colors as the count fills.
 */
using UnityEngine;

public class UITickets : MonoBehaviour {

	public Color normColor;
	public Color normOutlineColor;
	public Color overSpeedColor;
	public Color overSpeedOutlineColor;
	public UILabel label;
	public UITexture lightsOn;
	public AnimationCurve curve;
	int lastValue;
	float startTime;

	void Start () {
		if (!label) {
			label = GetComponent<UILabel>();
		}
		if (!label) {
			Destroy(this);
		}
		lastValue = GameController.Instance.tickets;
		if (lightsOn) 
			lightsOn.gameObject.SetActive(false);
	}
	
	void Update () {
		label.text = GameController.Instance.tickets.ToString() + "/" + GameController.Instance.maxTickets.ToString();
		if (lightsOn) {
			if (GameController.Instance.tickets != lastValue) {
				CancelInvoke();
				lightsOn.gameObject.SetActive(true);
				lastValue = GameController.Instance.tickets;
			}
			// A DisableLights call is queued every frame and cleared only on a change, so the
			// lights go off about one second after the latest change.
			Invoke ("DisableLights", 1.0f);
			label.color = Color.Lerp (normColor, overSpeedColor, (float)GameController.Instance.tickets/GameController.Instance.maxTickets);
			label.effectColor = Color.Lerp (normOutlineColor, overSpeedOutlineColor, (float)GameController.Instance.tickets/GameController.Instance.maxTickets);
		}
	}

	void DisableLights() {
		lightsOn.gameObject.SetActive(false);
	}
	
	
}

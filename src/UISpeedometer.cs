/*
 * Shows the train speed in the unit picked by the systemSpeed pref, 0 for km/h and anything else
 * for mph, and recolors it each frame by over-speed state. Awake sets speedKoef, which
 * UISpeedLeveler also reads. Start writes matching warning limits to SignsVizualizer. While over
 * speed, the labels take the over-speed colors, the lights curve is held at time zero, and the
 * help hint stops. Otherwise, normal colors return and the help resets.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISpeedometer : MonoBehaviour
{

		public static UISpeedometer Instance;
		
		public Color normColor;
		public Color normOutlineColor;
		public Color overSpeedColor;
		public Color overSpeedOutlineColor;
		public Color WarningNormColor;
		public Color WarningColor;

		public UILabel labelWarning;
		public UILabel warningMark;

		public UILabel label;
		public UILabel speedMark;
		public UITexture lightsOn;
		public AnimationCurve curve;

		[HideInInspector]
		public float speedKoef = 1.0f;
		public string speedMetric = "kph";
		private float startTime;

		void Awake ()
		{
				Instance = this;

		if (PlayerPrefs.GetInt ("systemSpeed", 0) == 0) {
			CDebug.Log ("KMH");
			// The factor converts the train speed for display. For example, 25 shows as 90 kph, or
			// as 56 mph with 2.237.
			speedKoef = 3.6f;
			speedMetric = "kph";
			speedMark.text = speedMetric;
			warningMark.text =  speedMetric;
		} else {
			CDebug.Log ("MPH");
			speedKoef = 2.237f;
			speedMetric = "mph";
			speedMark.text = speedMetric;
			warningMark.text =  speedMetric;
		}
		}

		void Start ()
		{
		if (!label)
				label = GetComponent<UILabel> ();
		if (!label)
				Destroy (this);
		

	
		// GetInt without a default returns 0 for a missing key, the same as the read in Awake, so
		// the limits match the unit.
		if (PlayerPrefs.GetInt("systemSpeed") == 0)
		{
			SignsVizualizer.Instance.warningLimit[0] = "50";
			SignsVizualizer.Instance.warningLimit[1] = "110";
		} else 
		{
			SignsVizualizer.Instance.warningLimit[0] = "30";
			SignsVizualizer.Instance.warningLimit[1] = "80";
		}
		}

		void Update ()
		{
				label.text = string.Empty + Mathf.RoundToInt (Train.player.trainController.speed * speedKoef);
		if (lightsOn)
		{
				// Resetting startTime every over-speed frame keeps the curve at its start. Once
				// speed is back to normal, the curve plays forward from zero.
				if (TrainSpeedControlManager.Instance.isOverSpeeding) {
						startTime = Time.timeSinceLevelLoad;
				}
				lightsOn.alpha = curve.Evaluate(Time.timeSinceLevelLoad - startTime);
		}

				if (TrainSpeedControlManager.Instance.isOverSpeeding) {
						label.color = overSpeedColor;
			label.effectColor = overSpeedOutlineColor;
			speedMark.color = overSpeedColor;
			speedMark.effectColor = overSpeedOutlineColor;
			labelWarning.color = WarningColor;
			warningMark.color = WarningColor;
					
			HelpSpeedUI.Instance.StopHelp ();
				} else {
						label.color = normColor;
			label.effectColor = normOutlineColor;
			speedMark.color = normColor;
			speedMark.effectColor = normOutlineColor;
			labelWarning.color = WarningNormColor;
			warningMark.color = WarningNormColor;
			HelpSpeedUI.Instance.Reset ();
				}
		}
}

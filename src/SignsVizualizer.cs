using UnityEngine;

/// <summary>
/// Shows the current speed limit: warningLimit[0] for the slow one, [1] for the fast one (set by
/// UISpeedometer in kph or mph).
/// </summary>
public class SignsVizualizer : MonoBehaviour {
	public static SignsVizualizer Instance;

	public string[] warningLimit = new string[2];
	public UILabel label;

	void Awake () {
		Instance = this;
	}

	void Update () {
		label.text = warningLimit[TrainSpeedControlManager.Instance.currentSpeedLimit == TrainSpeedControlManager.SpeedLimit.fast ? 1 : 0];
	}
}

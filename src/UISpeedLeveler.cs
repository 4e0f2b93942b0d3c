/*
 * Drives the throttle slider. Each frame it shows the recommended and maximum speeds in the
 * speedometer's unit, and places a second slider at the recommended fraction of max. Manual slider
 * input only reaches the train when it may move. In autobotMode the recommended fraction is used
 * as input instead. When moveTrain is false, the input is zeroed and canMove is cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISpeedLeveler : MonoBehaviour {
	public static bool autobotMode;
	public UILabel maxSpeedLabel;
	public UILabel recomendedSpeedLabel;
	public Slider recomendedSlider;
	public Slider slider;

	void Update () {
		recomendedSpeedLabel.text = (TrainSpeedControlManager.Instance.speedRecomendation * UISpeedometer.Instance.speedKoef).ToString ("0");
		recomendedSlider.value = MpsToSliderValue (TrainSpeedControlManager.Instance.speedRecomendation);
		maxSpeedLabel.text = (Train.player.trainController.maxSpeed*UISpeedometer.Instance.speedKoef).ToString ("0");

		if (autobotMode)
						Train.player.trainUserController.vertical = recomendedSlider.value;


				if (GameController.Instance.moveTrain) {
						slider.value = Train.player.trainUserController.vertical;
				} else {

						slider.value = 0;
						Train.player.trainUserController.vertical = 0f;
						Train.player.canMove = false;
				}
	}

	/// <summary>
	/// Converts a speed to a fraction of max. For example, a recommendation of 15 with maxSpeed 30
	/// gives 0.5.
	/// </summary>
	float MpsToSliderValue(float i){
		return i / Train.player.trainController.maxSpeed;
	}

	public void OnChange(){
		if(GameController.Instance.moveTrain)
			if(Train.player.canMove == true)
				Train.player.trainUserController.vertical = slider.value;
		}
}

/*
 * Shows the player train's speed fraction on a slider and colors an image by comparing it with the
 * control slider. The image is green when the control is more than 0.05 above, red when more than
 * 0.05 below, and pale otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITrainSpeedSlider : MonoBehaviour 
{

	public UnityEngine.UI.Slider controlSlider;
	public Slider slider;
	public Image texture;
	public Color32 green;
	public Color32 red;
	public Color32 pale;
	float val;

	void Update () {
		val = Train.player.trainController.speed / Train.player.trainController.maxSpeed;
		slider.value = val;
		

		if ((controlSlider.value - 0.05f) > slider.value) {
			texture.color = green;
		} else if ((controlSlider.value + 0.05f) < slider.value) { 
			texture.color = red;
		} else {
			texture.color = pale;
		}
	}
}

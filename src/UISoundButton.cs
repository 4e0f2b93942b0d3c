/*
 * Toggles the sound setting and shows exactly one of the two widgets to match it, both at start
 * and after each switch.
 */
using UnityEngine;

public class UISoundButton : MonoBehaviour {
	public UIWidget on;
	public UIWidget off;

	void Start () {
		on.alpha = (UserSettings.SoundEnabled)?1:0;
		off.alpha = (UserSettings.SoundEnabled)?0:1;
	}

	public void SwitchSound() {
		UserSettings.SetSoundEnabled(!UserSettings.SoundEnabled);
			on.alpha = (UserSettings.SoundEnabled)?1:0;
				off.alpha = (UserSettings.SoundEnabled)?0:1;
	}

}

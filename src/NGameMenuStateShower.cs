/*
 * Each frame, shows the listed objects while NGameMenu's state equals showOnlyOn and hides them in
 * every other state.
 */
using UnityEngine;

public class NGameMenuStateShower : MonoBehaviour {
	public NGameMenu.NGameMenuState showOnlyOn;
	public GameObject[] objects;

	void Update() {
		if (NGameMenu.Instance.State == showOnlyOn) {
			foreach(GameObject go in objects)
				go.SetActive(true);
		} else {
			foreach(GameObject go in objects)
				go.SetActive(false);
		}
	}
}

/*
 * On click, keeps this object alive through a load of scene 0. It then waits frame by frame for a
 * MainMenu with a depo, calls its PlayButton and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class UITutorialDepoButton : MonoBehaviour {

	UIWidget widget;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Click() {
		// The coroutine runs to its first yield before LoadLevel, so detaching and
		// DontDestroyOnLoad happen before the scene changes.
		StartCoroutine(ToDepo());
		Application.LoadLevel(0);
	}

	IEnumerator ToDepo() {
		Debug.Log("going to depo");
		transform.SetParent(null);
		Destroy(widget);
		DontDestroyOnLoad(gameObject);
		if (Application.isLoadingLevel) {
			yield return null;
		} else {
			Debug.Log("finding mm");
			MainMenu mm = FindObjectOfType<MainMenu>();
			while (!mm) {
				mm = FindObjectOfType<MainMenu>();
				yield return null;
			}
			DepoController dc = mm.depo;
			Debug.Log("finding dc");
			while (!dc) {
				dc = mm.depo;
				yield return null;
			}
			if (mm && mm.depo) {
				Debug.Log("depo loaded, going to garage");
				mm.PlayButton();
				Destroy(gameObject);
			} else {
				yield return null;
			}
		}
	}



}

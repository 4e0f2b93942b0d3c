using UnityEngine;

public class WinLooseSounds : MonoBehaviour {

	public AudioSource win;
	public AudioSource loose;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		win.gameObject.SetActive (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Win);
		loose.gameObject.SetActive (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Loss);
	}
}

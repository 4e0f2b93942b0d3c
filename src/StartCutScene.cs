/*
 * Runs a fixed intro: the UI, lenses and main camera go off and the first cut camera comes on. The
 * lenses come on at 1.5 s and the second camera at 3 s. At 7 s everything is restored and the
 * object destroys itself.
 */
using UnityEngine;

public class StartCutScene : MonoBehaviour {
	

	public GameObject MainCam;
	public GameObject[] CamsCut;
	public GameObject Lenses;

	// Use this for initialization
	void Start () {

		GameController.Instance.offUI();
		Lenses.SetActive (false);
		MainCam.SetActive (false);
		CamsCut [0].SetActive (true);

		Invoke ("LenseOn", 1.5f);
		Invoke ("ChangeCam", 3f);
		Invoke ("End", 7f);
	}

	void LenseOn(){
		Lenses.SetActive (true);
	}

	void ChangeCam(){
		CamsCut [0].SetActive (false);
		if(!MainCam.activeSelf)
			CamsCut [1].SetActive (true);
	}

	void End(){
		foreach(GameObject cam in CamsCut)
			cam.SetActive (false);
		MainCam.SetActive (true);
		GameController.Instance.onUI();

		Destroy (gameObject);
	}
}

using UnityEngine;

public class Speedometer : MonoBehaviour {

	TextMesh textmesh;

	// Use this for initialization
	void Start () {
		textmesh = GetComponent <TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {

		textmesh.text = Train.player.trainController.speedometer;
	}
}

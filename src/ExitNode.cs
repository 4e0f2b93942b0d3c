using UnityEngine;

public class ExitNode : MonoBehaviour {

    public bool left;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

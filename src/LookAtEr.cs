using UnityEngine;

public class LookAtEr : MonoBehaviour {

    public Transform target;
    // Use this for initialization
    void Start () 
    {
	
	}
	
	// Update is called once per frame
	void LateUpdate () {
        transform.LookAt(target);
	}
}

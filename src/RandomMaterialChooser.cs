using UnityEngine;

public class RandomMaterialChooser : MonoBehaviour {

    public Material[] mats;

    Renderer rend;

    // Use this for initialization
    void Start () {

        rend = GetComponent<Renderer>();

        rend.material = mats[Random.Range(0, mats.Length)];

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

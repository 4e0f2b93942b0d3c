/*
 * Swaps the idle button for the action button when played, and hides the action button after three
 * seconds. Replay shows the idle button again.
 */
using UnityEngine;

public class GirlPlayButtonControl : MonoBehaviour {

    public GameObject GirlIdleBtn;
    public GameObject GirlActionBtn;

    private bool moveGirl = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void PlayGirl()
    {
        GirlIdleBtn.SetActive(false);
        GirlActionBtn.SetActive(true);
        Invoke("DelayOff",3f);
    }

    public void Replay()
    {
        GirlIdleBtn.SetActive(true);
        GirlActionBtn.SetActive(false);
    }

    void DelayOff()
    {
        GirlActionBtn.SetActive(false);
    }
}

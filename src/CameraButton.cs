/*
 * Turns a click on this object's collider into a door switch on the train controls, only while the
 * game is unpaused and the inside camera is active.
 */
using UnityEngine;

public class CameraButton : MonoBehaviour
{
    public TrainUserControls controls;
    public LayerMask layers;
    
    private float lastTimeClicked;
    private float delay = 0.5f;

    private void Update()
    {
        //game action part

        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal) //CHECKED FOR GAME NOT PAUSED
		
		{
                if (Input.GetMouseButtonDown(0) && controls.camInside.gameObject.activeSelf)
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit))
                    {
                        // The nearest hit must belong to this very button, so a collider in front
                        // of it takes the click instead.
                        if (hit.collider.GetComponent<CameraButton>() == this)
                        {
                            // A click counts only after the 0.5 second delay has passed since the
                            // last accepted click and while UIDoorsButton does not report locked
                            // doors.
                            if (Time.timeSinceLevelLoad > lastTimeClicked + delay && !UIDoorsButton.lockedDoors)
                            {
                                controls.SwitchDoors();
                                lastTimeClicked = Time.timeSinceLevelLoad;
                            }
                        }
                    }
                }
		}
    }
}

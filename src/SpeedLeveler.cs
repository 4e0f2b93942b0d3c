/*
 * Lets the player drag vertically on this lever to change the train controls' vertical input, only
 * while the inside camera is active and the game is unpaused.
 */
using UnityEngine;

public class SpeedLeveler : MonoBehaviour
{
    public TrainUserControls controls;
    public LayerMask layers;

    private Vector3 lastMousePosition;
    private bool drag;

    private void Update()
    {
        if (controls.camInside.gameObject.activeSelf == true &&
            NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal) // CHECKED FOR GAME NOT PAUSED
        {
            if (Input.GetMouseButtonDown(0))
            {
                drag = true;
                lastMousePosition = Input.mousePosition;
            }
            if (Input.GetMouseButtonUp(0))
            {
                drag = false;
            }
			
			
            // lastMousePosition updates every held frame, even when the ray misses, so each OnDrag
            // sees just one frame's movement.
            if (Input.GetMouseButton(0))
            {

                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider.GetComponentInParent<SpeedLeveler>() == this)
                    {
                        OnDrag();
                    }
                }

                lastMousePosition = Input.mousePosition;
            }
        }
    }

    private void OnDrag()
    {
        Vector3 delta = Input.mousePosition - lastMousePosition;
        // Movement scales with screen height: on a 1000 px screen a 10 px upward move gives 10 /
        // 1000 * 30 = 0.3, and each frame is clamped to between -1 and 1.
        float dragWay = delta.y / Screen.height * 30;
        dragWay = Mathf.Clamp(dragWay, -1, 1);

        if (controls)
        {
            controls.vertical += dragWay;
        }
    }
}

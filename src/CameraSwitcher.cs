/*
 * Trigger that sets whether an entering train may switch camera and toggles the rain object to
 * match; with setState false it first moves the view inside.
 */
using UnityEngine;

public class CameraSwitcher : MonoBehaviour
{
    public bool setState;
    public GameObject rain;

    private void OnTriggerEnter(Collider col)
    {
        TrainUserControls controls = col.GetComponentInParent<TrainUserControls>();
        if (controls)
        {
            if (setState == false)
            {
                controls.GoInside();
            }

            controls.canSwitchCamera = setState;
            rain.SetActive(setState);

        }
    }
}

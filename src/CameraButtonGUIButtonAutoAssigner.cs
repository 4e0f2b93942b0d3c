/*
 * Waits each frame until a player train exists, then once registers this object as its camera GUI
 * button and adds a click handler that calls methodName on the train's user controller.
 */
using UnityEngine;

public class CameraButtonGUIButtonAutoAssigner : MonoBehaviour
{
    public string methodName;

    private bool assigned;
    private UIButton button;

    private void Start()
    {

    }

    private void Update()
    {
        if (Train.player && !assigned)
        {
            assigned = true;
            Train.player.trainUserController.cameraGUIButton = gameObject;
            button = GetComponent<UIButton>();
            button.onClick.Add(new EventDelegate(Train.player.trainUserController, methodName));
        }
    }
}

/*
 * Once a player train exists, registers this object as its guiCam and adds a click handler calling
 * methodName, ChangeCam by default, on the controller; the assigned flag stops repeats.
 */
using UnityEngine;

public class CameraSwitch : MonoBehaviour
{
    private bool assigned;
    private UIButton button;
    public string methodName = "ChangeCam";

    private void Start()
    {

    }

    private void Update()
    {
        if (Train.player && !assigned)
        {
            assigned = true;
            Train.player.trainUserController.guiCam = gameObject;

            button = GetComponent<UIButton>();

            button.onClick.Add(new EventDelegate(Train.player.trainUserController, methodName));

        }
    }
}

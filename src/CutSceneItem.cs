/*
 * Collects the child cameras at start and cycles which one is enabled: each SelectRandomCam call
 * turns all off and enables the next of the first three.
 */
using System.Collections.Generic;
using UnityEngine;

public class CutSceneItem : MonoBehaviour
{

    private int increment;

    public List<Camera> listCameras = new List<Camera>();

    void Start()
    {

        increment = 0;
        for (int i = 0; i < GetComponentsInChildren<Camera>().Length; i++)
        {

            listCameras.Add(GetComponentsInChildren<Camera>()[i]);

        }

    }

    public void SelectRandomCam()
    {

        foreach (Camera c in listCameras)
        {
            c.enabled = false;
        }

        // The index runs 0, 1, 2 and then wraps to 0, so only the first three cameras are used and
        // at least three must exist.
        if (increment < 3)
        {
            listCameras[increment].enabled = true;
        }
        else
        {
            increment = 0;
            listCameras[increment].enabled = true;
        }

        increment += 1;

    }

    public void OffCam()
    {
        foreach (Camera c in listCameras)
        {
            c.enabled = false;
        }
    }


}

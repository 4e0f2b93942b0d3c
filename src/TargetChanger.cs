/*
 * Acts as a boarding waypoint: while the train is stopped, any boarding passenger within one unit
 * is sent on to nextTarget, so these objects can chain passengers along a path.
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider))]
public class TargetChanger : MonoBehaviour
{
    public bool isChild;

    public Transform nextTarget;

    private float size = 1f;

    // Use this for initialization
    void Awake()
    {

        if (isChild && transform.childCount > 0)
        {
            nextTarget = transform.GetChild(0);
        }

        var col = GetComponent<BoxCollider>();

        // The box is sized to the same one-unit range that Update's distance check uses.
        col.size = Vector3.one * size;
    }

    // Update is called once per frame
    void Update()
    {

        if (GameController.Instance.IsTrainStopped && PassangerController.Passangers != null)
        {
            foreach (PassangerController p in PassangerController.Passangers)
            {
                if (Vector3.Distance(p.transform.position, transform.position) < size && p.state == PassangerController.PState.goingInside)
                {
                    p.SetTarget(nextTarget);
                }
            }
        }


    }
}

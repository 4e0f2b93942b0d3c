/*
 * Draws a blue unit-radius wire sphere at this object's position.
 */
using UnityEngine;

public class CustomGizmo : MonoBehaviour
{
    float radius = 1f;

    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(transform.position, radius);
    }

}

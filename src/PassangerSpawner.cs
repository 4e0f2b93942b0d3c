/*
 * Spawns passengers at random points inside its collider. Each one gets a random prefab and is
 * linked to the given station, with this collider as its wander area.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class PassangerSpawner : MonoBehaviour
{
    public PassangerController[] passangerPrefabs;
    public Collider col;

    public List<PassangerController> SpawnPassangers(int count, Station station) {

        var passangers = new List<PassangerController> ();

        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                Vector3 randomPoint = Utils.GetRandomPositionInsideCollider(col);
                // Each point is dropped to the spawner's own height.
                randomPoint.y = this.transform.position.y;
                var p = Instantiate(passangerPrefabs[Random.Range(0, passangerPrefabs.Length)], randomPoint, Quaternion.identity);

                p.col = col;
                p.station = station;

                passangers.Add (p);
            }
        }

        return passangers;

    }

    /// <summary>
    /// Returns another random point in the same area, at spawner height.
    /// </summary>
    public Vector3 GetTarget()
    {
        Vector3 randomPoint = Utils.GetRandomPositionInsideCollider(col);
        randomPoint.y = this.transform.position.y;

        return randomPoint;
    }
}

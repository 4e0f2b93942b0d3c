/*
 * Static helpers for creating empty objects, random vectors and random points inside colliders,
 * sorting transforms by distance, and Catmull-Rom interpolation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Класс, предоставляющий различные вспомогательные функции
/// </summary>
public static class Utils
{
    public static GameObject CreateEmpty(Transform parent)
    {
        GameObject go = new GameObject();
        // A given parent also supplies the position and a name with the suffix "_t".
        if (parent)
        {
            go.transform.parent = parent;
            go.transform.position = parent.position;
            go.name = parent.name + "_t";
        }
        return go;
    }

	public static Vector3 RandomVector3(float range)
	{
		return new Vector3(Random.Range(-range, range), Random.Range(-range, range), Random.Range(-range, range));
	}

    /// <summary>
    /// A point counts as inside when a ray from it toward the bounds center hits no surface of the
    /// collider before reaching the center.
    /// </summary>
    public static bool IsInside(Collider test, Vector3 point)
    {
        Vector3 center = test.bounds.center;
 
        Vector3 direction = center - point;
 
        Ray ray = new Ray(point, direction);
        RaycastHit output;
 
        bool ret = !test.Raycast(ray, out output, direction.magnitude);
        return ret;
    }

    /// <summary>
    /// Samples the bounds box and retries recursively until IsInside accepts the point, which lets
    /// non-box shapes work by rejection.
    /// </summary>
    public static Vector3 GetRandomPositionInsideCollider(Collider col)
    {
        Vector3 pos = col.bounds.center;
        pos += new Vector3(
                UnityEngine.Random.Range(-col.bounds.size.x / 2f, col.bounds.size.x / 2f),
                UnityEngine.Random.Range(-col.bounds.size.y / 2f, col.bounds.size.y / 2f),
                UnityEngine.Random.Range(-col.bounds.size.z / 2f, col.bounds.size.z / 2f));

        if (IsInside(col, pos))
        {
            return pos;
        }

        return GetRandomPositionInsideCollider(col);

    }

    public class TransformDistanceCompararer : Comparer<Transform>
    {
        public Vector3 position;

        public TransformDistanceCompararer(Vector3 pos)
        {
            this.position = pos;
        }

        /// <summary>
        /// Orders by squared distance to position, nearest first; skipping the square root keeps
        /// the same order.
        /// </summary>
        public override int Compare(Transform x, Transform y)
        {
            float sqrDistA = (position - x.position).sqrMagnitude;
            float sqrDistB = (position - y.position).sqrMagnitude;

            return sqrDistA.CompareTo(sqrDistB);
        }
    }

	/// <summary>
	/// Catmull-Rom spline between _P1 and _P2: _i = 0 returns _P1 and _i = 1 returns _P2, while _P0
	/// and _P3 shape the tangents.
	/// </summary>
	public static Vector3 CatmullRom(Vector3 _P0, Vector3 _P1, Vector3 _P2, Vector3 _P3, float _i)
	{
		return 0.5f * (2.0f * _P1 +
			(-_P0 + _P2) * _i +
			(2.0f * _P0 - 5.0f * _P1 + 4.0f * _P2 - _P3) * _i * _i +
			(-_P0 + 3.0f * _P1 - 3.0f * _P2 + _P3) * _i * _i * _i);
	}
}

/*
 * Holds an ordered list of waypoint transforms for a path, links to follow-on routes keyed by
 * direction, and editing helpers that collect, order and smooth the child points. A static lookup
 * returns the route whose transform sorts first from a given position.
 */
using UnityEngine;
using System.Collections.Generic;

public class Route : MonoBehaviour
{
	static List<Route> TotalRoutes;
	
	public Color gizmosColor;
	public List<Transform> points;
	
	[SerializeField] public RoutesList routes;
	
	[System.Serializable]
	public class RoutesDefenition
	{
		public RouteDirection direction;
		public Route route;
	}
	[System.Serializable]
	public class RoutesList
	{
		public RoutesDefenition[] items = new RoutesDefenition[0];
		
		/// <summary>
		/// Returns the route of the first entry whose direction matches, or null when none does.
		/// </summary>
		public Route GetRoute(RouteDirection direction)
		{
			foreach(RoutesDefenition item in items)
			{
				if(item.direction == direction)
					return item.route;
			}
			return null;
		}
	}
	
	public void GetPoints()
	{
		points = new List<Transform>();
		
		for(int i = 0; i < transform.childCount; i++)
		{
			points.Add(transform.GetChild(i));
		}
	}
	public void SortPoints()
	{
		Utils.TransformDistanceCompararer comparer = new Utils.TransformDistanceCompararer(points[0].position);
		points.Sort(comparer);
		for(int i = 0; i < points.Count; i++)
		{
			points[i].name = i.ToString();
		}
	}
	/// <summary>
	/// Inserts a midpoint between each adjacent pair, so 4 points become 7, re-sorts, then moves
	/// each interior point to a Catmull-Rom position from its window of four. For 7 points, indices
	/// 1 to 4 move while 0, 5 and 6 stay, and later windows read points already moved.
	/// </summary>
	public void SmoothRoute()
	{
		List<Transform> newPoints = new List<Transform>();
		for(int i = 0; i < points.Count - 1; i++)
		{
			Transform newPoint = Utils.CreateEmpty(transform).transform;
			newPoint.position = Vector3.Lerp(points[i].position, points[i + 1].position, 0.5f);
			newPoints.Add(newPoint);
		}
		
		points.AddRange(newPoints);
		SortPoints();
		
		for(int i = 0; i < points.Count - 3; i++)
		{
			Vector3 p0 = points[i].position;
			Vector3 p1 = points[i + 1].position;
			Vector3 p2 = points[i + 2].position;
			Vector3 p3 = points[i + 3].position;
			
			points[i + 1].position = Utils.CatmullRom(p0, p1, p2, p3, 0.5f);
		}
	}
	
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public static Route GetNearestRoute(Vector3 pos)
	{
		// The cached list is rebuilt on first use or when any cached route has been destroyed;
		// with no routes at all, list[0] throws.
		if(TotalRoutes == null || TotalRoutes.Exists(r => !r))
		{
			TotalRoutes = new List<Route>(FindObjectsOfType<Route>());
		}
		
		List<Transform> list = new List<Transform>();
		foreach(Route route in TotalRoutes)
		{
			list.Add(route.transform);
			Debug.Log(route.name);
		}
		Utils.TransformDistanceCompararer comparer = new Utils.TransformDistanceCompararer(pos);
		list.Sort(comparer);
		return list[0].GetComponent<Route>();
	}
	
	void OnDrawGizmos()
	{
		if(enabled)
		{
			for(int i = 0; i < points.Count - 1; i++)
			{
				Gizmos.color = gizmosColor;
				Gizmos.DrawLine(points[i].position, points[i + 1].position);
			}
		}
	}
}

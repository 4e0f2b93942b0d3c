/*
 * Moves a steering target along Route points: each physics step the detached target eases toward
 * the current point, and once the follower comes within damper of it the next point is chosen,
 * crossing into a linked route at either end.
 */
using UnityEngine;

public class RouteFollower : MonoBehaviour
{
	public bool forward;
	public RouteDirection direction;
	
	public Transform target;
	
	public Route currentRoute;
	public Transform currentPoint;
	
	public Route prevRoute;
	
	public float damper = 1;

	// Use this for initialization
	void Start ()
	{
		if(!target)
		{
			target = Utils.CreateEmpty(transform).transform;
			target.position = transform.position + transform.forward * 10;
		}
		// Unparented so the target does not move along with the follower it leads.
		target.parent = null;
		
		if(!currentRoute)
		{
			currentRoute = Route.GetNearestRoute(transform.position);
		}
	}
	
	void FixedUpdate ()
	{
		// Nothing happens until currentPoint has been set; Start leaves it unset.
		if(currentPoint)
		{
			target.position = Vector3.Lerp(target.position, currentPoint.position, 5 * Time.deltaTime);
			if(Vector3.Distance(transform.position, currentPoint.position) < damper)
			{
				NextPoint();
			}
		}
	}
	
	void NextPoint()
	{
		// IndexOf gives -1 for a point that is not on this route, so going forward then picks
		// index 0.
		int i = currentRoute.points.IndexOf(currentPoint);
		if(forward)
		{
			if(i + 1 < currentRoute.points.Count)
			{
				currentPoint = currentRoute.points[i + 1];
			}
			else
			{
				NextRoute();
			}
		}
		else
		{
			if(i - 1 >= 0)
			{
				currentPoint = currentRoute.points[i - 1];
			}
			else
			{
				if(Tutorial.isFirstTime)
				{
					Tutorial.isFirstTime = false;
					NGameMenu.Instance.OnWon();
				}
				PrevRoute();
			}
		}
	}
	void PrevRoute()
	{
        if(!prevRoute)
        {
            return;
        }

        currentRoute = prevRoute;
        direction = RouteDirection.Unknown;
        if(currentRoute)
        {
            if(forward)
            {
                currentPoint = currentRoute.points[0];
            }
            else
            {
                currentPoint = currentRoute.points[currentRoute.points.Count - 1];
            }
        }
	}
	
	void NextRoute()
	{
        // The branch is picked by the pending direction, which is then reset to Unknown; a null
        // route clears currentPoint and halts following.
        currentRoute = currentRoute.routes.GetRoute(direction);
        direction = RouteDirection.Unknown;
        if(currentRoute)
        {
            if(forward)
            {
                currentPoint = currentRoute.points[0];
            }
            else
            {
                currentPoint = currentRoute.points[currentRoute.points.Count - 1];
            }
        }
        else
        {
            currentPoint = null;
        }
	}
}

/*
 * Counts passengers carried and penalty points, then turns their ratio into a rating of one to
 * three stars.
 */
using UnityEngine;

public class LevelProgress : MonoBehaviour {
	public int totalPassangersCount = 0;
	public float badPoints = 0;
    // Use this for initialization
	
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void AddPassanger ()
	{
		totalPassangersCount ++;
	}
	
	public void AddBadPoints(float count)
	{
	    badPoints += count;
	}
	
	public int CalculateStars()
	{
        // Replacing zero with float.Epsilon avoids dividing by zero. For example, 10 passengers
        // give 1000 points; 100 bad points give a ratio of 10 and three stars, while 150 give
        // about 6.7 and two stars.
        if (badPoints == 0) badPoints = float.Epsilon;
		float totalPoints = totalPassangersCount*100;
        if ((totalPoints / badPoints) >= 10f)
        {
            return 3;
        }
        if ((totalPoints / badPoints) >= 5f)
        {
            return 2;
        }

		return 1;
	}
}

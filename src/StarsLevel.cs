/*
 * Awards up to three stars at level end by comparing a count against thresholds for the current
 * level. Each star earned plays a fade-in tween. Start takes the level from the spawner index, and
 * GetFinalStars picks the threshold table from it. An index outside 0 to 3 awards no stars.
 */
using UnityEngine;

public class StarsLevel : MonoBehaviour
{
	public static StarsLevel Instance;
	public TweenAlpha[] Star;
	private int LevelGame;

	int[] Level1Win = new int[3] { 5, 15, 28}; int[] Level2Win = new int[3] { 10, 20, 35}; 
	int[] Level3Win = new int[3] { 15, 25, 40}; int[] Level4Win = new int[3] { 30, 40, 60}; 
 

	void Start ()
	{
		Instance = this;
		LevelGame = TrainSpawnManager.currentSpawner;
	}

	public void GetFinalStars (int winNum)
	{
		switch (LevelGame) {
		case 0:
			CheckNumbers (winNum, Level1Win);
			break; 
		case 1:
			CheckNumbers (winNum, Level2Win);
			break; 
		case 2:
			CheckNumbers (winNum, Level3Win);
			break; 
		case 3:
			CheckNumbers (winNum, Level4Win);
			break; 
		}
	}

	/// <summary>
	/// Stars are nested. For example, on level index 1 (10, 20, 35) a count of 22 plays stars 0 and
	/// 1 only.
	/// </summary>
	void CheckNumbers (int timeP, int[] levelNeed)
	{
		if (timeP >= levelNeed [0]) {
			TweenStar (Star [0]);
			if (timeP >= levelNeed [1]) {
				TweenStar (Star [1]);
				if (timeP >= levelNeed [2]) {
					TweenStar (Star [2]);
				}
			}
		}
	}

	void TweenStar (TweenAlpha item)
	{
		item.ResetToBeginning ();
		item.PlayForward ();
	}
}

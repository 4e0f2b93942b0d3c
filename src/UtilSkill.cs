/*
 * Builds a 60-entry table of money thresholds per level and maps levels to one of four character
 * images, saving the results to PlayerPrefs. Check fills the table, and QuickRes and the image
 * methods read it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UtilSkill : MonoBehaviour
{
    public static UtilSkill Instance;

    private void Awake()
    {
        Instance = this;

    }
    private int tempScore;

	[ContextMenu("CheckInterval")]
    public void Check()
    {
		Res(0,5,50 ,100);
        Res(5, 15, 100, 500);
		Res(15,40,500,1000);
		Res(40,60,1000,2000); 
    }


    /// <summary>
    /// Fills lvlCur[a..b-1] with values rising toward intervalB; for example, Res(0,5,50,100) gives
    /// 60, 70, 80, 90, 100.
    /// </summary>
    private void Res(int a , int b ,int intervalA  , int intervalB)
    {
        float temp = 0;

        for (int i = a; i < b ; i++)
        {
            temp++;
			lvlCur [i] = Mathf.Lerp (intervalA, intervalB, (temp*1f)/(b-a));
        } 
    }
    /// <summary>
    /// Scans upward from curLevel and saves the first level whose threshold exceeds the current
    /// money, then updates the image.
    /// </summary>
    public void QuickRes(int curLevel)
    {
        tempScore = Stats.Money;
        for (int i = curLevel; i < 60; i++)
        {
            if (tempScore > lvlCur[59])
            {
                PlayerPrefs.SetInt("lvlP", i);
                PlayerPrefs.Save(); 
            }
            if (tempScore < lvlCur[i])
            {
                PlayerPrefs.SetInt("lvlP", i);
                PlayerPrefs.Save(); 

                ChangePersMenu(i);
                lvlUpGame = true;
                break;
            }
        }
    }

    private int tempRes;
	public bool Game;
    public bool lvlUpGame;
	public float[] lvlCur = new float[60];
	private int[] intervalsForPers =    new int[] {0 , 14 , 39, 59} ;



    

    public void ChangeImagePers(int index)
    {
        
        // intervalsForPers is ascending, so the loop keeps the highest band reached; index 20
        // passes 0 and 14 but not 39, giving image 1.
        for (int i = 0; i < 4; i++)
        {
            if (index >= intervalsForPers[i])
            {
                tempRes = i;
                PlayerPrefs.SetInt("persImage", i); 
                PlayerPrefs.Save();
            }
            else break;
        }
        if (Game)
        WinLoosePers.Instance.ChangePers(tempRes);
    }






    public void ChangePersMenu(int index)
    {
        
      
        for (int i = 0; i < 4; i++)
        {
            if (index >= intervalsForPers[i])
            {
                tempRes = i;
                PlayerPrefs.SetInt("persImage", i);
                PlayerPrefs.Save();
            }
            else break;
        }
    }

    /// <summary>
    /// Returns the next rank's level: 15 below 14, 40 from 14, and 60 from 39.
    /// </summary>
    public int HowNextRank(int index)
    {
        int a = 15;
        for (int i = 1; i < 3; i++)
        {
            if (index >= intervalsForPers[i])
            {
                if (i != 3)
                    a = intervalsForPers[i + 1]+1;
                else a = 60;
            }
        }

        return a;
    }
}

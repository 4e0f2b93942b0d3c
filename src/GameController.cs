/*
 * Holds the shared level state through a singleton that is looked up lazily. Each frame it
 * refreshes the passenger and money labels and calls NGameMenu.OnWon when tickets reach maxTickets
 * or enough passengers have been transferred. Passenger totals are summed over the
 * TrainPassangersHolder list that UpdateHolders collects, and only GetNearestTarget fills that
 * list itself. StopTrain, StopTrain2 and StartTrain switch canMove on every train in the trains
 * array, and the stop methods also zero the player's throttle input.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Scripts/GameController")]
public class GameController : MonoBehaviour
{
	
	public GameObject Handle;
	
	public bool endLevel;
	
    private static GameController _instance;
    public static GameController Instance
    {
        get
        {
            // A destroyed Unity object converts to false, so a destroyed cached instance is looked
            // up again.
            if (_instance)
                return _instance;
            GameController instance = FindObjectOfType<GameController>();
            if (instance)
            {
                _instance = instance;
            }
            else
            {
                // When no GameController exists in the scene, one is added to an object from
                // Utils.CreateEmpty and named "_GameController".
                _instance = Utils.CreateEmpty(null).gameObject.AddComponent<GameController>();
                _instance.name = "_GameController";
            }
            return _instance;
        }
    }
    public GameObject[] UI;
    public UILabel passangersCountLabel;
    public UILabel moneyLabel;
    public UILabel moneyTweensLabel;
    private UITweener[] moneyTweens;

    public int tickets;
    public int maxTickets;

    public int passangersTransfered;
    public int tutorialPassangersTransferedToWin;
    public int[] passangersTransferedToWin;

    public int currentpassangersTransferedToWin
    {
        get
        {
            // A currentSpawner of -1 marks the tutorial, which has its own target. Any other level
            // takes its target from passangersTransferedToWin at the index
            // TrainSpawnManager.currentPrefab.
            if (TrainSpawnManager.currentSpawner == -1) return tutorialPassangersTransferedToWin;
            return passangersTransferedToWin[TrainSpawnManager.currentPrefab];
        }
    }

    public int vagonCount;
    public Train[] trains;

    private List<TrainPassangersHolder> holders;

    [HideInInspector]
    public bool moveTrain = true;

    /// <summary>
    /// This getter and the two after it loop over holders, so UpdateHolders must have filled the
    /// list first.
    /// </summary>
    public int passangersCountTotal
    {
        get
        {
            int result = 0;
            foreach (TrainPassangersHolder holder in holders)
            {
                result += holder.count;
            }
            return result;
        }
    }

    public int passangersMaxCount
    {
        get
        {
            int result = 0;
            foreach (TrainPassangersHolder holder in holders)
            {
                result += holder.capacity;
            }
            return result;
        }
    }

    public int passangersToExitCount
    {
        get
        {
            int result = 0;
            foreach (TrainPassangersHolder holder in holders)
            {
                result += holder.passangersForRelease.Count;
            }
            return result;
        }
    }

    public bool IsTrainStopped
    {
        get
        {
            // With no player train the train counts as stopped. Any speed below 0.01 counts as
            // zero.
            if (Train.player)
                return Train.player.trainController.speed < 0.01f;
            else
                return true;
        }
    }

    /// <summary>
    /// Asks each holder for its target near pos, sorts those targets by distance to pos and returns
    /// the closest. At least one holder must exist for results[0] to be valid.
    /// </summary>
    public Transform GetNearestTarget(Vector3 pos)
    {
        if (holders == null)
        {
            UpdateHolders();
        }
        List<Transform> results = new List<Transform>();
        foreach (TrainPassangersHolder holder in holders)
        {
            results.Add(holder.GetTarget(pos));
        }
        Utils.TransformDistanceCompararer comp = new Utils.TransformDistanceCompararer(pos);
        results.Sort(comp);
        return results[0];
    }

    void Awake()
    {
		endLevel = false;
    }

    void Update()
    {
        if (passangersCountLabel)
        {
            passangersCountLabel.text = passangersTransfered + "/" + currentpassangersTransferedToWin;
        }
        if (moneyLabel)
        {
            moneyLabel.text = Stats.Money.ToString();
            // Only a drop in money triggers the floating label. For example, a change from 500 to
            // 450 shows "-50" and replays every tweener on that label.
            if (Stats.Money < lastMoney)
            {
                moneyTweensLabel.text = "" + (Stats.Money - lastMoney);
                moneyTweensLabel.gameObject.SetActive(true);
                if (moneyTweens == null)
                {
                    // The tweeners are looked up once and then cached.
                    moneyTweens = moneyTweensLabel.GetComponents<UITweener>();
                }
                foreach (UITweener tween in moneyTweens)
                {
                    tween.ResetToBeginning();
                    tween.PlayForward();
                }
            }
            // The value is stored after the comparison, so the next frame compares against this
            // frame's amount.
            lastMoney = Stats.Money;
        }

        // Both win checks require the Normal state, so once the menu leaves that state, OnWon is
        // no longer called from here. Reaching maxTickets also marks the coin counter as game
        // over.
        if (tickets >= maxTickets && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal)
        {
            UICoinCounter.Instance.GameOver = true;
            NGameMenu.Instance.OnWon();
        }
        if (passangersTransfered >= currentpassangersTransferedToWin && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal)
        {
            // Winning while the tutorial is active clears the first-time flag.
            if (Tutorial.isFirstTime)
            {
                Tutorial.isFirstTime = false;
            }
            NGameMenu.Instance.OnWon();
        }
    }

    float lastMoney;

    public void UpdateHolders()
    {
        // The list is rebuilt from a scene search, so holders created later need another call.
        holders = new List<TrainPassangersHolder>(Object.FindObjectsOfType<TrainPassangersHolder>());
    }

    public void StopTrain()
    {
		Handle.SetActive(false);
		moveTrain = false;
		Debug.Log("Train stopped");
        foreach (Train t in trains)
        {
			t.canMove = false;
        }
        // Zeroing vertical clears the player's throttle input.
        Train.player.trainUserController.vertical = 0;
        moveTrain = false;
    }
	
	public void StopTrain2()
    {
		Handle.SetActive(true);
		moveTrain = false;
        foreach (Train t in trains)
        {
            t.canMove = false;
        }
        moveTrain = false;
        Train.player.trainUserController.vertical = 0;
		// Unless endLevel is set, StartTrain runs at once and canMove ends up true again. The net
		// result is a zeroed throttle, moveTrain false and the Handle shown.
		if(!endLevel)
		StartTrain();
    }

    /// <summary>
    /// Picks the spawner closest to pos by sorting the transforms of all spawners with the distance
    /// comparer.
    /// </summary>
    TrainSpawner GetSpawner(Vector3 pos)
    {
        Utils.TransformDistanceCompararer comp = new Utils.TransformDistanceCompararer(pos);

        List<TrainSpawner> spawners = new List<TrainSpawner>(FindObjectsOfType<TrainSpawner>());
        List<Transform> results = new List<Transform>();
        foreach (TrainSpawner spawner in spawners)
        {
            results.Add(spawner.transform);
        }
        results.Sort(comp);
        return results[0].GetComponent<TrainSpawner>();
    }

    public void StartTrain()
    {
        foreach (Train t in trains)
        {
            t.canMove = true;
        }
    }

    public void GoToDepo()
    {
        // Loads the scene one build index below the current one.
        Application.LoadLevel(Application.loadedLevel - 1);
    }

    /// <summary>
    /// This needs holders to be filled by UpdateHolders, like HasAnyHoldersToRelease below.
    /// </summary>
    public void MarkAllHoldersToRelease()
    {
        foreach (TrainPassangersHolder holder in holders)
        {
            holder.MarkPassangersForRelease();
        }
    }

    public bool HasAnyHoldersToRelease()
    {
        foreach (TrainPassangersHolder holder in holders)
        {
            if (holder.passangersForRelease.Count > 0) return true;
        }
        return false;
    }

    public void MenuStaticLoader()
    {
       
    }

    public void RestartStaticLoader()
    {
       
    }
	
	public void EnableSpeed()
	{
		Handle.SetActive(true);
		moveTrain = true;
	}
	
	public void onUI()
	{
		foreach(GameObject ui in UI)
		{
			ui.SetActive(true);
		}
	}
	
	public void offUI()
	{
		foreach(GameObject ui in UI)
		{
			ui.SetActive(false);
		}
	}
}

/*
 * Polls game counters every frame and plays a matching cue at the current sound volume whenever
 * transferred passengers, tickets or the displayed coin count change.
 */
using UnityEngine;

public class NotificationController : MonoBehaviour {

	public static NotificationController Instance;

	public AudioSource money;
	public AudioSource passangers;
	public AudioSource tickets;

	public UICoinCounter counter;

	/// <summary>
	/// The last seen values start at zero, so a counter that is already non-zero on the first frame
	/// plays its cue once; a change in either direction counts.
	/// </summary>
	private int lastPassangers;
	private int lastTickets;
	private int lastCoins;

	void Awake()
	{
		if(Instance)
		{
			Destroy(this);
		}
		else
		{
			Instance = this;
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		if(GameController.Instance.passangersTransfered != lastPassangers)
		{
			passangers.volume = UserSettings.SoundVolume;
			passangers.Play();
			lastPassangers = GameController.Instance.passangersTransfered;
		}

		if(GameController.Instance.tickets != lastTickets)
		{
			tickets.volume = UserSettings.SoundVolume;
			tickets.Play();
			lastTickets = GameController.Instance.tickets;
		}

		if(counter.goldCountValue != lastCoins)
		{
			money.volume = UserSettings.SoundVolume;
			money.Play();
			lastCoins = counter.goldCountValue;
		}
	}
}

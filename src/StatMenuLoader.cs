/*
 * Holds references to statistics text fields, rank images, a level fill bar and a transfer state
 * chosen in the Inspector. Its Start, Update and StartCounters methods have empty bodies, and
 * enabling or disabling the object only writes a log entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatMenuLoader : MonoBehaviour {
	[Space(10)]
	[Header("UI:")]
	public Text PassangersUI;
	public Text TicketsUI;
	public Text TripsUI;
	[Space(10)]
	public Text MainLevel;
	public Text CurrentPoints;
	public Text TargetPoints;
	public Text CurrentRank;
	public Text NextRank;
	public Image[] PlayerImage;
	public Image FillLevel;

	[Header("States Status:")]
	[Space(10)]
	public transferState state;

	public enum transferState {tickets, passangers, none};//состояние станции
	private bool activated = false;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void StartCounters() {
	}

	void OnEnable() {
		CDebug.Log("включили");
	}

	void OnDisable() {
		CDebug.Log("выключили");
	}
}

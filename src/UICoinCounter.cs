/*
 * Runs the end-of-level tally. Once the menu reaches Win or Loss, StartCounters saves lifetime
 * totals, credits the money at once, and starts the animation. Update then counts passengers and
 * tickets one step at a time, and each step moves the displayed gold by +2 or -2. The player level
 * comes from the lvlP pref, clamped to 0 to 59. AnimateProgress, called by the coin label colorer,
 * raises or lowers that level against the lvlCur thresholds. The state field goes passangers, then
 * tickets, then none, and reaching none after a win opens the level-up screen once.
 */
using UnityEngine;

public class UICoinCounter : MonoBehaviour {
	public static UICoinCounter Instance;

	private bool activated;
	public UITexture progressPlayer;
	public UILabel passangersCount;
	public UILabel ticketsCount;
	public UILabel goldCount,targetNext,LevelMain;
	public TweenAlpha lvlUpTween;
	public GameObject Koef;
	public LocalizedUILabel winLabel, gameOver;
	public float speed;
	public float minSpeed;
	public enum transferState{tickets,passangers,none};
	public transferState state;
	/// <summary>
	/// Seconds between tally steps. It starts at speed and shrinks toward minSpeed as steps pass,
	/// so the count speeds up.
	/// </summary>
	private float currSpeed;
	public AudioSource Win;			
	private UIWidget widget;
	private int passangersCountValue;
	private int ticketsCountValue;

	[HideInInspector]
	public int goldCountValue;
	
	[HideInInspector]
	public bool GameOver;
	private float startTime;
	private float lastTimeMeasured;
	private int curLevel;
	private float res;
	private int passRes, ticketsRes;
	private bool endStat;
	void Start()
	{
		Instance = this;
		// The level is stored zero-based and clamped to 59, the highest index read from lvlCur.
		// The labels show it one-based.
		curLevel = PlayerPrefs.GetInt ("lvlP", 0);
		if (curLevel > 59) {
			curLevel = 59;
		}
		LevelMain.text = string.Empty + (curLevel + 1);
		if (curLevel < 59) {
				targetNext.text = string.Empty + UtilSkill.Instance.lvlCur [curLevel];
			} else {
				targetNext.text = string.Empty + UtilSkill.Instance.lvlCur [59];
		}
		widget = GetComponent<UIWidget>();
		widget.alpha = 0f;
		currSpeed = speed;
		res = 0f;
		UtilSkill.Instance.lvlUpGame = true;
		UtilSkill.Instance.ChangeImagePers (curLevel);
		CDebug.Log ("Текущий уровень игрока (не от нуля) = "+(curLevel+1));
		GameOver = false;
	}

	/// <summary>
	/// Moves at most one level per call. Increment: with curLevel 2 and lvlCur[2] = 100, gold 100
	/// moves the level to 3. Decrement: with curLevel 3, lvlCur[3] = 150 and lvlCur[2] = 100, gold
	/// 98 moves the level back to 2.
	/// </summary>
	public void AnimateProgress (bool increment) {

		if (curLevel > 59) {
			curLevel = 59;
		}
		if (increment) {
				if (goldCountValue >= UtilSkill.Instance.lvlCur [curLevel]) {
					if (curLevel < 59) {
						curLevel = curLevel + 1;
						UtilSkill.Instance.lvlUpGame = true;
						UtilSkill.Instance.ChangeImagePers (curLevel);
						if (curLevel < 59) {
							targetNext.text = string.Empty + UtilSkill.Instance.lvlCur [curLevel];
						} else {
							targetNext.text = UtilSkill.Instance.lvlCur [59] + string.Empty;
						}
						LevelMain.text = string.Empty + (curLevel + 1);
						lvlUpTween.ResetToBeginning ();
						lvlUpTween.PlayForward ();
					}
				}
			// Unlike the decrement branch, the +2 popup plays on every increment call, whether or
			// not the level changed.
			AnimationKoef (Color.green, "+2");
		} else {
			if ((goldCountValue < UtilSkill.Instance.lvlCur [curLevel]) && (goldCountValue > 0) && (curLevel > 0)) {
				if (goldCountValue <= UtilSkill.Instance.lvlCur [curLevel - 1]) {
					curLevel = curLevel - 1;
				}
				targetNext.text = string.Empty + UtilSkill.Instance.lvlCur [curLevel];
				LevelMain.text = string.Empty + (curLevel + 1);
				AnimationKoef (Color.red, "-2");
			}
		}
		if (curLevel > 59) {
			curLevel = 59;
		}
		// res is the fill target that Update eases the progress texture toward.
		res = goldCountValue / UtilSkill.Instance.lvlCur [curLevel];
	}

	void AnimationKoef (Color curColor, string message) {
		Koef.GetComponent<UILabel> ().text = message;
		Koef.GetComponent<UILabel> ().color = curColor;
		Koef.GetComponent<TweenAlpha> ().ResetToBeginning ();
		Koef.GetComponent<TweenAlpha> ().PlayForward ();
	}

	void Update()
	{
		// Pressing P calls the menu's win handler directly.
		if ( Input.GetKeyDown( KeyCode.P ))
		{
			NGameMenu.Instance.OnWon();
		}
		
		// activated latches, so StartCounters runs only on the first frame the menu is in Win or
		// Loss. GameOver picks which of the two titles is shown.
		if ( activated == false)
		{
			if ( NGameMenu.Instance.State == NGameMenu.NGameMenuState.Win    ||
			    NGameMenu.Instance.State == NGameMenu.NGameMenuState.Loss  )
			{
				activated = true;
				if (GameOver == false) {
					winLabel.enabled = true;
					gameOver.enabled = false;
				} else {
					winLabel.enabled = false;
					gameOver.enabled = true;
				}
				StartCounters ();
			}
		}
		
		if(state == transferState.passangers)
		{
			// The fill moves at 5 per unscaled second, so it does not depend on Time.timeScale.
			progressPlayer.fillAmount = Mathf.Lerp(progressPlayer.fillAmount, res, 5*Time.unscaledDeltaTime);
			// When the count reaches zero the phase advances, and currSpeed resets to speed so the
			// next phase starts slow again.
			if ( passangersCountValue <= 0 )
			{
				passangersCountValue = 0;
				state = transferState.tickets;
				startTime = Time.realtimeSinceStartup;
				currSpeed = speed;
			}
			else
			{
				passangersCountValue = DecreaseValue( passangersCountValue, true  );
			}
			// The label shows passRes, the number counted so far, not the remaining
			// passangersCountValue.
			passangersCount.text = passRes + string.Empty;
		}
		if(state == transferState.tickets)
		{
			progressPlayer.fillAmount = Mathf.Lerp(progressPlayer.fillAmount, res, 5*Time.unscaledDeltaTime);
			if ( ticketsCountValue <= 0 )
			{
				ticketsCountValue = 0;
				state = transferState.none;
				startTime = Time.realtimeSinceStartup;
				currSpeed = speed;
			}
			else
			{
				ticketsCountValue = DecreaseValue( ticketsCountValue, false  );
			}
			ticketsCount.text = string.Empty + ticketsRes;
		}
		
		// The gold label only updates while a phase runs. At none, a win opens the level-up screen
		// once, guarded by endStat.
		if(state != transferState.none)
		{
			goldCount.text = goldCountValue.ToString();
		}
		else 
		{
			if ( NGameMenu.Instance.State == NGameMenu.NGameMenuState.Win && endStat == false)
			{
				WinLoosePers.Instance.OpenLvlUp();
				endStat = true;
			}
		}
	}
	
	/// <summary>
	/// Takes a step only when more than currSpeed seconds of real time have passed since the last
	/// step; otherwise it returns value unchanged. A step adds one to passRes or ticketsRes and
	/// moves gold by +2 for passengers or -2 for tickets, floored at 0. It also eases currSpeed
	/// toward zero, but not below minSpeed. For example, speed 0.2 with a 0.02 s frame gives 0.196
	/// for the next gap.
	/// </summary>
	int DecreaseValue( int value, bool sum)
	{
		float curTime = Time.realtimeSinceStartup - lastTimeMeasured;
		
		int temp = value;
		if ( curTime > currSpeed  )
		{
			lastTimeMeasured = Time.realtimeSinceStartup;
			
			if (sum == true) {
				passRes ++;
			} else {
				ticketsRes ++;
			}
			
			currSpeed = Mathf.Lerp(currSpeed, 0, RealTime.deltaTime);
			if (currSpeed < minSpeed) {
				currSpeed = minSpeed;
			}
			temp -= 1;
			
			goldCountValue = goldCountValue + (sum ? 2 : -2);
			if ( goldCountValue < 0 )
			{
				goldCountValue = 0;
			} 
		}
		
		return temp;
	}
	
	/// <summary>
	/// Seeds the gold display from Stats.Money before crediting it, so the tally animates from the
	/// old balance while the new one applies at once, floored at zero. For example, 12 passengers
	/// and 3 tickets add 24 - 6 = 18. The passengers, tickets and trips prefs each get added to and
	/// saved. Setting state last starts the tally in Update.
	/// </summary>
	void StartCounters()
	{
		EndGameNextButton.Instance.OnPause();
		EndGameNextButton.Instance.UpdateInfo ();
		Timer.Instance.CheckTimeFinal ();
		startTime = Time.realtimeSinceStartup;
		goldCountValue = Stats.Money;
		goldCount.text = Stats.Money + string.Empty;
		passangersCountValue = GameController.Instance.passangersTransfered;
		
		PlayerPrefs.SetInt("passengers",PlayerPrefs.GetInt("passengers",0)+GameController.Instance.passangersTransfered);
		PlayerPrefs.Save();
		
		ticketsCountValue = GameController.Instance.tickets;

		PlayerPrefs.SetInt("tickets",PlayerPrefs.GetInt("tickets",0)+GameController.Instance.tickets);
		PlayerPrefs.Save();
		
		PlayerPrefs.SetInt("trips",PlayerPrefs.GetInt("trips",0)+1);
		PlayerPrefs.Save();
		
		goldCount.text = Stats.Money + string.Empty;
		goldCountValue = Stats.Money;
		widget.alpha =  1f;
		StarsLevel.Instance.GetFinalStars (GameController.Instance.passangersTransfered);
		Stats.Money += passangersCountValue*2 - ticketsCountValue*2;
		if(Stats.Money<0) Stats.Money=0;
		UtilSkill.Instance.Game = true;
		UtilSkill.Instance.QuickRes (curLevel);
		state = transferState.passangers;
	}
		
}

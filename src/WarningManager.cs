/*
 * Singleton popup that shows a localized message as help or as a warning and hides it after a
 * delay.
 */
using UnityEngine;

public class WarningManager : MonoBehaviour
{
	public static WarningManager Instance;

	public float defaultLifeTime;

	public GameObject warningWindow;
    public UILabel warningLabel;
	public GameObject help;
	public GameObject warning;

	void Awake ()
	{
		if (Instance)
		{
			Destroy(this);
		}
		else
		{
			Instance = this;
		}
	}

	public void ShowWarning(string header, bool isHelp = false, float lifeTime = -1)
	{

        // A negative lifeTime falls back to defaultLifeTime.
        if (lifeTime < 0)
        {
            lifeTime = defaultLifeTime;
        } 

		// Cancelling pending Invokes first keeps an earlier timer from hiding a newer message.
		CancelInvoke();
		HideWarning();

		warningWindow.SetActive(true);

        if (!Localizator.isInited)
            Localizator.Init();

        warningLabel.text = Localizator.GetString(header);
        help.SetActive(isHelp);
        warning.SetActive(!isHelp);

        Invoke("HideWarning", lifeTime);
    }

    private void HideWarning()
	{
		warningWindow.SetActive(false);
	}

}

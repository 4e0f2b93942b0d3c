/*
 * Shows an interstitial ad on request and on every focus change, and OnCross calls the pause
 * button handler and hides every listed image.
 */
using UnityEngine;
using UnityEngine.UI;

public class BannerManual : MonoBehaviour
{
    public Image[] img;

    void Awake()
    {
    }

    public void ShowBanner()
    {
        AMEvents.Ad.Interstitial.ShowInterstitial();
    }
    void OnApplicationFocus(bool focusStatus)
    {
        AMEvents.Ad.Interstitial.ShowInterstitial();
    }

    public void OnCross()
    {
        NGameMenu.Instance.OnPauseButton_Click();
        foreach (var im in img)
        {
            im.enabled = false;
        }
    }
}

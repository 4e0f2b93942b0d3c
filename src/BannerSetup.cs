/*
 * Makes room for a banner on NGUI widgets. ShowBanner activates the banner and raises the menu's
 * and optional user widget's bottom anchors and the banner's top anchor by one offset, while
 * HideBanner zeroes them and deactivates it. The parameterless SetBanner reads its flag from
 * AMConfigsParser.AMBuildParamsInside.
 */
using UnityEngine;

public class BannerSetup : MonoBehaviour {

    public UIWidget menuWidget;
    public UIWidget bannerWidget;
    public UIWidget userWidget;
    public UIRoot uiRoot;

	// Use this for initialization
	void Awake () {
        menuWidget.gameObject.SetActive(true);
    }

    void ShowBanner()
    {
        // This uses integer math, so portrait 720x1280 with manualHeight 720 gives min(720, 405)
        // times 0.16, which is 64.
        int off = (int)(Mathf.Min(uiRoot.manualHeight, uiRoot.manualHeight * Screen.width / Screen.height) * 0.16f);
        bannerWidget.gameObject.SetActive(true);
        menuWidget.bottomAnchor.absolute = off;
        if (userWidget)
        {
            userWidget.bottomAnchor.absolute = off;
        }
        bannerWidget.topAnchor.absolute = off;
    }

    void HideBanner()
    {
        menuWidget.bottomAnchor.absolute = 0;
        if (userWidget)
        {
            userWidget.bottomAnchor.absolute = 0;
        }
        bannerWidget.topAnchor.absolute = 0;
        bannerWidget.gameObject.SetActive(false);
    }


    public void SetBanner() {
		SetBanner (AMConfigsParser.AMBuildParamsInside.hasBanner);
	}

	public void SetBanner(bool value) {
		if (value) {
            ShowBanner();
        }
        else
        {
            HideBanner();
        }
	}
}

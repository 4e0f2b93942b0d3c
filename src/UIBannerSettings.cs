/*
 * In Awake, when the build parameters report a banner, moves the anchors of three groups of rect
 * transforms to copy a matching template rect. With no banner, the authored layout stays
 * unchanged.
 */
using UnityEngine;

public class UIBannerSettings : MonoBehaviour {
	public RectTransform bannerRect;

	public RectTransform[] itemCanvas;
	public RectTransform[] btnsNextMap;
	public RectTransform[] btnsNextLevel;

	public RectTransform bannerNextMap;
	public RectTransform bannerNextLvl;

	private bool banner;

	void Awake () {
		banner = AMConfigsParser.AMBuildParamsInside.hasBanner;
		if(banner==true)
		{
			// Each group has its own template: canvas items follow bannerRect, next-map buttons
			// follow bannerNextMap, and next-level buttons follow bannerNextLvl.
			foreach(RectTransform item in itemCanvas)
			{
				item.anchorMax = bannerRect.anchorMax;
				item.anchorMin = bannerRect.anchorMin;
			}
			foreach(RectTransform item in btnsNextMap)
			{
				item.anchorMax = bannerNextMap.anchorMax;
				item.anchorMin = bannerNextMap.anchorMin;
			}
			foreach(RectTransform item in btnsNextLevel)
			{
				item.anchorMax = bannerNextLvl.anchorMax;
				item.anchorMin = bannerNextLvl.anchorMin;
			}
		}
	}
}

/*
 * Animates a loading bar and lets the pending async scene activate once the bar passes 0.9.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadProgressBar : MonoBehaviour {
    public Image loadIm;
	
	// Update is called once per frame
	void Update () {
        
        if (loadIm.fillAmount > 0.9f)
        {
            CustomLevelLoader.Instance.levelAsync.allowSceneActivation=true;
        }
        else
        {

            // The bar rises by a tenth of the smoothed frame time each frame, so filling from 0 to
            // 0.9 takes about nine seconds.
            loadIm.fillAmount += Time.smoothDeltaTime*0.1f;

        }

        // Once the loader's progress is between 0.9 and 1, it replaces the bar's own value.
        if (CustomLevelLoader.Progress >= 0.9 && CustomLevelLoader.Progress <= 1.0)
        {
           loadIm.fillAmount = CustomLevelLoader.Progress;
           
        }
	}
}

/*
 * Keeps the sibling AspectRatioFitter's ratio equal to the width over height of the sibling
 * Image's sprite. It is set on Awake and again every frame in the editor.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class AspectRatioHelper : MonoBehaviour 
{
    private AspectRatioFitter fitter;
    private Image img;

    void Awake() 
    {
        Do();
    }

    private void Do()
    {
        fitter = GetComponent<AspectRatioFitter>();
        img = GetComponent<Image>();

        if (img.sprite != null)
        {
            // A 300x150 sprite rect gives 2.
            var aspectRatio = img.sprite.rect.width / img.sprite.rect.height;
            fitter.aspectRatio = aspectRatio;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Application.isEditor)
        {
            Do();
        }
    }
}

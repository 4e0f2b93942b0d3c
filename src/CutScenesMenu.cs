/*
 * Plays a cutscene for a chosen train. SelectTrainCut hides the selection UI, fades to black and
 * after one second swaps the main camera for a random camera of that train's CutSceneItem. Every
 * eight seconds ActiveNextScene fades again and picks another random camera one second later.
 * DisableBlack undoes all of this by cancelling the pending invokes and restoring the UI and the
 * main camera.
 */
using UnityEngine;

public class CutScenesMenu : MonoBehaviour {

    public UISprite SettingsSprite;
    public CutSceneItem[] cameraItems = new CutSceneItem[4];
    public GameObject MainCam;
    public TweenAlpha Black;
    public GameObject TrainChooseGUI;
    public GameObject NextButton;
    public GameObject[] TrainsCut = new GameObject[4];

    private int numCut;

    private bool continueTween;

    public void SelectTrainCut(int num)
    {
        numCut = num;
        TrainChooseGUI.SetActive(false);
        NextButton.SetActive(false); 
        SettingsSprite.enabled=false;
        PlayBackScreen();
        Invoke("StartCutScene",1f);
    }

    void StartCutScene()
    {
        // numCut indexes cameraItems, so it must be a valid index into that array.
        cameraItems[numCut].SelectRandomCam();
        MainCam.SetActive(false);
        InvokeRepeating("ActiveNextScene",8f,8f);
    }


    public void DisableBlack()
    {
        SettingsSprite.enabled = true;
        Black.ResetToBeginning();
        Black.enabled = false;
        cameraItems[numCut].OffCam();
        CancelInvoke("StartCutScene");
        CancelInvoke("ActiveNextScene");
        // Clearing this flag stops a SelectNewCam that Invoke has already scheduled, because that
        // call is not cancelled here.
        continueTween = false;
        TrainChooseGUI.SetActive(true);
        NextButton.SetActive(true);
        MainCam.SetActive(true);
    }

    public void PlayBackScreen()
    {
        Black.enabled = false;
        Black.ResetToBeginning();
        Black.PlayForward();
    }

    void ActiveNextScene()
    {
        PlayBackScreen();
        Invoke("SelectNewCam",1f);
        continueTween = true;
    }

    void SelectNewCam()
    {
        if(continueTween)
        cameraItems[numCut].SelectRandomCam();
    }



}

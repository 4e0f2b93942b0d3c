/*
 * Shows the daily contract panel. OpenMenu hides every GuiContainer object and the daily button,
 * shows the menu and replays its slide tween. Agree reveals the agree image and the resume button.
 * Close shows the hidden UI again and hides the menu.
 */
using UnityEngine;

public class DailyContract : MonoBehaviour
{
    public GameObject Menu;
    public GameObject DailyButton;
    public GameObject[] GuiContainer;
    public TweenTransform contractMove;
    public GameObject AgreeImage;
    public GameObject ResumeButton;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void OpenMenu()
    {
        foreach(GameObject obj in GuiContainer)
        {
              obj.SetActive(false);
        }
        DailyButton.SetActive(false);
        Menu.SetActive(true);
        // Resetting first makes the slide start from the beginning each time the menu opens.
        contractMove.ResetToBeginning();
        contractMove.PlayForward();
    }

    public void Agree()
    {
        AgreeImage.SetActive(true);
        ResumeButton.SetActive(true);
    }

    public void Close()
    {
        foreach (GameObject obj in GuiContainer)
        {
            obj.SetActive(true);
        }
        DailyButton.SetActive(true);
        Menu.SetActive(false);
    }
}

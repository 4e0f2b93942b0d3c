/*
 * Debug helpers for the game. At start it adds money when a build parameter flag is set. In the
 * editor only, keys toggle autobot mode, skip the tutorial, add money and force the player's train
 * speed.
 */
using UnityEngine;

public class Cheat : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        if (AMConfigsParser.AMBuildParamsInside.unlock)
        {
            Stats.Money += 99999;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Application.isEditor)
        {
            if (Input.GetKeyDown(KeyCode.S))
            {
                UISpeedLeveler.autobotMode = !UISpeedLeveler.autobotMode;
            }
            if (Input.GetKeyDown(KeyCode.T))
            {
                Tutorial.isFirstTime = false;
            }
            if (Input.GetKeyDown(KeyCode.R))
            {
				Stats.Money += 99999;

            }
            // Holding W sets the speed to 100 on every frame, and releasing it sets 20 rather than
            // the speed from before.
            if (Input.GetKey(KeyCode.W))
            {
                Train.player.trainController.speed = 100;
   
            }
            if (Input.GetKeyUp(KeyCode.W))
            {
                Train.player.trainController.speed = 20f;
            }
        }
    }
}

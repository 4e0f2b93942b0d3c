/*
 * Builds or resets the player's locomotive and its cars at a spawn point and prepares them for a
 * route. SpawnTrain instantiates the head and vagonCount cars, each chained to the previous
 * vagonLink, and stores them head-first in GameController.trains. It then toggles scene objects,
 * refreshes holders and doors, and applies the first-route settings. RespawnTrain reuses the
 * existing trains array, moves each car to its predecessor's link, and sets the shared static
 * reverse flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrainSpawner : MonoBehaviour
{
    /// <summary>
    /// Static, so every spawner shares it; Start clears it and RespawnTrain sets it.
    /// </summary>
    public static bool reverse = false;
    public bool active;
    public bool forward;
    public Transform spawnPoint;
    public Route firstRoute;
    public Transform firstPoint;
    public Train trainPrefab;
    public Train vagonPrefab;

    public Station initOnStation;

    public List<TTrigger> triggers;

    public TrainSpawner nextSpawner;

    public List<GameObject> gObjectsToActivate;
    public List<GameObject> gObjectsToDeactivate;

    private void Start()
    {
        reverse = false;
    }

    /// <summary>
    /// Resets every RouteFollower in the scene to this spawner's first point, route and direction,
    /// with its target one unit ahead along its own forward axis. The player train then optionally
    /// enters the start station, learns which spawner comes next and gets zero throttle. Finally,
    /// only this spawner's triggers are enabled.
    /// </summary>
    private void SetFirstSettings(RouteFollower[] followers)
    {
        for (int i = 0; i < followers.Length; i++)
        {
            followers[i].currentPoint = firstPoint;
            followers[i].currentRoute = firstRoute;

            followers[i].forward = forward;

            followers[i].target.position = followers[i].transform.position + followers[i].transform.forward;
        }

        if (initOnStation)
        {
            initOnStation.OnStationEnter(Train.player);
        }
        
        Train.player.nextSpawner = nextSpawner;

        Train.player.trainUserController.vertical = 0;
        
        TTriggerManager.Instance.EnableTriggersOnly(triggers);
    }

    public void SpawnTrain()
    {
        //instantiate the train
        Train trainHead = Instantiate(trainPrefab, spawnPoint.position, spawnPoint.rotation);
        // Cars form a chain: the first attaches at the head's vagonLink and each later car at the
        // previous car's link. With vagonCount 2, trains becomes [head, car0, car1].
        Train[] vagons = new Train[GameController.Instance.vagonCount];

        for (int i = 0; i < GameController.Instance.vagonCount; i++)
        {
            if (i == 0)
            {
                vagons[i] = Instantiate(vagonPrefab, trainHead.vagonLink.position, trainHead.vagonLink.rotation);
            }
            else
            {
                vagons[i] = Instantiate(vagonPrefab, vagons[i - 1].vagonLink.position, vagons[i - 1].vagonLink.rotation);
            }
        }

        GameController.Instance.trains = new Train[1 + vagons.Length];
        for (int i = 0; i < GameController.Instance.trains.Length; i++)
        {
            if (i == 0)
            {
                GameController.Instance.trains[i] = trainHead;
            }
            else
            {
                GameController.Instance.trains[i] = vagons[i - 1];
            }
        }

        if (gObjectsToActivate.Count > 0)
        {
            foreach (var go in gObjectsToActivate)
            {
                go.SetActive(true);
            }
        }
        if (gObjectsToDeactivate.Count > 0)
        {
            foreach (var go in gObjectsToDeactivate)
            {
                go.SetActive(false);
            }
        }

        GameController.Instance.UpdateHolders();   
        DoorsController.Instance.UpdateDoors();
        
        // Followers are collected after instantiation, so the new head and cars are included.
        SetFirstSettings(FindObjectsOfType<RouteFollower>());
        
        GameController.Instance.StartTrain();
    }

    /// <summary>
    /// Needs a filled trains array, such as one left by SpawnTrain. The head is placed at this
    /// spawner's point and each car at its predecessor's vagonLink. The loop runs in index order,
    /// so every predecessor has already moved.
    /// </summary>
    public void RespawnTrain()
    {
        reverse = true;
        GameController.Instance.StartTrain();
        GameController.Instance.trains[0].transform.position = spawnPoint.position;
        GameController.Instance.trains[0].transform.rotation = spawnPoint.rotation;

        for (int i = 1; i < GameController.Instance.trains.Length; i++)
        {
            GameController.Instance.trains[i].transform.position = GameController.Instance.trains[i - 1].vagonLink.position;
            GameController.Instance.trains[i].transform.rotation = GameController.Instance.trains[i - 1].vagonLink.rotation;
        }

        SetFirstSettings(FindObjectsOfType<RouteFollower>());
          GameController.Instance.StartTrain();

        if (gObjectsToActivate.Count > 0)
        {
            foreach (var go in gObjectsToActivate)
            {
                go.SetActive(true);
            }
        }
        if (gObjectsToDeactivate.Count > 0)
        {
            foreach (var go in gObjectsToDeactivate)
            {
                go.SetActive(false);
            }
        }

        GameController.Instance.StartTrain();
    }
}

/*
 * Drives a depot screen for previewing, choosing and buying trains and levels. Choosing shows a
 * preview and, only when Stats reports the item unlocked, records it in TrainSpawnManager. Buying
 * deducts the price from saved money, unlocks the item, then chooses it. Prices come from the
 * current choice index, so an item should be chosen before it is bought.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public class DepoController : MonoBehaviour
{
    public bool textureMode;

    public bool spawnVagons;
    public int currentLevelNum;
    public int currentTrainNum;
    public int currentPassangersCapacity;
    public int[] trainPrices;
    public int[] levelPrices;



    public List<Train> trainPrefabs;
    public List<Train> vagonPrefabs;

    public Texture2D[] levelTextures;
    public UITexture levelImageHolder;

    public Texture2D[] trainTextures;
    public UITexture trainTextureHolder;

    public Train currentTrain;
    public Train currentVagon;



    /// <summary>
    /// The preview appears even for locked trains, while the spawn choice changes only for unlocked
    /// ones, so a locked pick leaves the previous playable train selected.
    /// </summary>
    public void ChooseTrain(int i)
    {
        currentTrainNum = i;
        SpawnTrain(i);

        if(Stats.IsTrainAvailable(i))
        TrainSpawnManager.currentPrefab = i;
    }

    public void ChooseLevel(int i)
    {
        currentLevelNum = i;
        ShowLevelImage(i);
		
        if(Stats.IsLevelAvailable(i))
        TrainSpawnManager.currentSpawner = i;
    }

    public void BuyTrain(int i)
    {
        Debug.Log(string.Format("Buying train: money={0}; price={1}; diff={2}", Stats.Money, trainPrices[currentTrainNum], Stats.Money - trainPrices[currentTrainNum]));
        // Example: Money 500 and price 300 give 200, which is not negative, so 200 is saved and
        // train i unlocked; Money 200 with the same price changes nothing.
        if(Stats.Money - trainPrices[currentTrainNum] >= 0)
        {
            Stats.Money -= trainPrices[currentTrainNum];
            Stats.MakeTrainAvailable(i);
            ChooseTrain(i);
        }
    }

    public void BuyLevel(int i)
    {
   		
        if(Stats.Money - levelPrices[currentLevelNum] >= 0)
        {
            Stats.Money -= levelPrices[currentLevelNum];
            Stats.MakeLevelAvailable(i);
            ChooseLevel(i);
        }
    }

    /// <summary>
    /// In model mode the old preview is destroyed at once so only one train and wagon exist, then a
    /// fresh copy is placed 0.38 units above this transform.
    /// </summary>
    private void SpawnTrain(int i)
    {
        if (textureMode)
        {
            trainTextureHolder.mainTexture = trainTextures[i];
        }
        else
        {
            if (currentTrain)
            {
                DestroyImmediate(currentTrain.gameObject);
            }
            if (currentVagon)
            {
                DestroyImmediate(currentVagon.gameObject);
            }

            currentTrain = Instantiate(trainPrefabs[i], new Vector3(transform.position.x, transform.position.y + 0.38f, transform.position.z), transform.rotation);
            // Gameplay components, camera and lights are switched off so the preview stands still
            // and takes over neither the view nor the input.
            currentTrain.enabled = false;
            currentTrain.GetComponent<RouteFollower>().enabled = false;
            currentTrain.GetComponentInChildren<TrainPassangersHolder>().enabled = false;
            currentTrain.GetComponentInChildren<TrainUserControls>().enabled = false;
            currentTrain.GetComponentInChildren<TrainController>().enabled = false;
            currentTrain.GetComponentInChildren<Camera>().gameObject.SetActive(false);
            currentTrain.GetComponentInChildren<TrainLights>().gameObject.SetActive(false);

            if (spawnVagons)
            {
                // The wagon uses the train's index and is placed at the train's vagonLink point.
                currentVagon = Instantiate(vagonPrefabs[i], currentTrain.vagonLink.position, currentTrain.vagonLink.rotation);
                currentVagon.enabled = false;
                currentVagon.GetComponent<RouteFollower>().enabled = false;
                currentVagon.GetComponentInChildren<TrainPassangersHolder>().enabled = false;
                currentVagon.GetComponentInChildren<TrainController>().enabled = false;
            }
        }
    }

    private void ShowLevelImage(int i)
    {
        levelImageHolder.mainTexture = levelTextures[i];
    }
}

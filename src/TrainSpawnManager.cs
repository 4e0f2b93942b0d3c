/*
 * Spawns the player's train on the spawner for the configured route, using the main and vagon
 * prefabs at the saved playerTrain index, then applies the stored skin.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrainSpawnManager : MonoBehaviour {

	public List <TrainSpawner> spawners;

	[Range (0, 3), Header("Routes from 0 to 3:")]
	public int NumRouteLevel;

	public static int currentSpawner = -1;
	public static int currentPrefab = -1;

	public List <Train> mainPrefab;
	public List <Train> vagonPrefab;

	void Awake(){

		currentPrefab = PlayerPrefs.GetInt("playerTrain", 0);
		
		currentSpawner = NumRouteLevel;
	}

	void Start () {

		if (currentSpawner != -1 && currentPrefab != -1){
			spawners[currentSpawner].trainPrefab = mainPrefab[currentPrefab];
			spawners[currentSpawner].vagonPrefab = vagonPrefab[currentPrefab];
			
			spawners[currentSpawner].SpawnTrain();
		}else{
			// The fallback uses the first spawner and the first prefab pair.
			spawners[0].trainPrefab = mainPrefab[0];
			spawners[0].vagonPrefab = vagonPrefab[0];
			
			spawners[0].SpawnTrain();
		}

		SkinLoader.Instance.LoadSkin();
		
	}
}

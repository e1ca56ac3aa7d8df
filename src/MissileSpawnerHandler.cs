using UnityEngine;
using System.Collections.Generic;

public class MissileSpawnerHandler : MonoBehaviour {

	public MissileController missile;
	
	private int numberOfMissile;
	
	private int count;
	private int prevCount;
	
	List<GameObject> SpawnPoints ;
	
	void Start () {
		SpawnPoints = new List<GameObject> ();
		foreach (Transform spawnPoint in transform) {
			SpawnPoints.Add(spawnPoint.gameObject);
		}

		ObjectPool.CreatePool<MissileController>(missile);


	}
	
	GameObject spawnMissileUnit(){
		return ObjectPool.Spawn<MissileController> (missile).gameObject;
	}
	
	// get spawn point array and select spawn point randomly.
	public void selectPositionPlusNumberOfMissileToSpawn(float time){	
		if(time > 30f){
			numberOfMissile = Random.Range(1,4);
		}
		else{
			numberOfMissile = 1;
		}
		Constant.numberOfMissiles = numberOfMissile;
		for (int i = 0; i<numberOfMissile;i++) { 
			GameObject missileObject = spawnMissileUnit ();
			missileObject.transform.localPosition = getSpawnPoint().transform.localPosition;	
		}
	}
	
	public GameObject getSpawnPoint () {
		prevCount = count;
		count = Random.Range (0, SpawnPoints.Count);
		
		// If the count is same as previous count, plus one to the count
		if (count == prevCount) {
			if (count + 1 < SpawnPoints.Count) {
				count = count + 1;
			} else if (count - 1 >= 0) {
				count = count - 1;
			}
			return SpawnPoints [count];
		} else {
			return SpawnPoints [count];
		}
	}
	
	
	// Update is called once per frame
	void Update () {
		
	}
}

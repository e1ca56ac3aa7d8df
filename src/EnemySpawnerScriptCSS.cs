/*
 * Spawns a level's enemy cars, trucks and hurdles from object pools on a coroutine until counter
 * reaches totalEnemyInLevel. Start builds the pools, a cumulative weight table from
 * EnemyProbabilityInLevel and a per-type weight decrement, then starts spawnEnemyUnits. For each
 * spawn, getUnit draws a type by weight, lowers that weight, picks a position through
 * getSpawnPoint (which leaves its index in the shared count field) and files the unit in that
 * point's list. getSpawnDelta then sets the next delay, mixing steadily shrinking gaps with bursts
 * of zero-delay spawns, while Constant flags for pause or game start hold the loop.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;

public class EnemySpawnerScriptCSS : MonoBehaviour {

	bool isFirstTime=true;

	/// <summary>
	/// Seconds to wait after the current spawn; 4.5 only applies to the very first spawn, and
	/// exactly 0 tells getSpawnPoint that a burst spawn is due.
	/// </summary>
	float timeToSpawn = 4.5f;

	bool isFirstTimeSpawn=true;

	public MissileSpawnerHandler missileHandler;

	public bool disableSpawning = false;

	public CarBO greenCar,OrangeCar,PurpleCar,whilteCar,truck1,truck2;

	public HurdlesHandler hurdle1,hurdle2,hurdle3;
	public GameObject overlay;

	/// <summary>
	/// Index of the last chosen spawn point; getUnit and spawnEnemyUnits reuse it as the list
	/// number and as the argument to setEnemyStats.
	/// </summary>
	private int count ,prevCount;

	List<GameObject> pos1ObjList;
	List<GameObject> pos2ObjList;
	List<GameObject> pos3ObjList;
	List<GameObject> pos4ObjList;
	private int zPos;

	HardlesSpawner hardles;

	private List<GameObject> SpawnPoints;
	private List<GameObject> commulativeSpawnPoints;
	public int counter = 0;

	private float totalTime;

	public float totalEnemyInLevel;
	public float[] EnemyProbabilityInLevel;
	public float[] EnemyProbabilityDelta;
	private float commulativeSpawnProbability;
	private float [ ] cumulativeProbability;
	private int[] enemyUnitSpawnedCount;
	private int selectedEnemy;
	private int commulativeEnemySpawnCount=0;
	public float spawnDelta;
	/// <summary>
	/// A burst starts when spawnCount is a multiple of countToSpawnCommulative; swarmCount then
	/// counts up to commulativeEnemySpawnCount, and a 0 here forces both limits to be redrawn.
	/// </summary>
	private int countToSpawnCommulative = 0;
	private int swarmCount=0;
	public group[] swarm;
	private int spawnCount=0;
	// Use this for initialization
	void Start () {
		pos1ObjList = new List<GameObject> ();
		pos2ObjList = new List<GameObject> ();
		pos3ObjList = new List<GameObject> ();
		pos4ObjList = new List<GameObject> ();


		// These arrays are indexed by type, and getNewUnit casts the same index to
		// Constant.EnemyType, so the weight order must follow that enum; any inspector values in
		// EnemyProbabilityDelta are replaced.
		cumulativeProbability = new float[EnemyProbabilityInLevel.Length];
		enemyUnitSpawnedCount = new int[EnemyProbabilityInLevel.Length];
		EnemyProbabilityDelta = new float[EnemyProbabilityInLevel.Length];

		if(greenCar.unlockLevel <= 1)
			ObjectPool.CreatePool<CarBO>(greenCar);
		if(whilteCar.unlockLevel <= 1)
			ObjectPool.CreatePool<CarBO>(whilteCar);
		if(OrangeCar.unlockLevel <= 1)
			ObjectPool.CreatePool<CarBO>(OrangeCar);
		if(PurpleCar.unlockLevel <= 1)
			ObjectPool.CreatePool<CarBO>(PurpleCar);
		if(truck1.unlockLevel <= 1)
			ObjectPool.CreatePool<CarBO>(truck1);
		if(truck2.unlockLevel <= 1)
			ObjectPool.CreatePool<CarBO>(truck2);


		ObjectPool.CreatePool<HurdlesHandler> (hurdle1);
		ObjectPool.CreatePool<HurdlesHandler> (hurdle2);
		ObjectPool.CreatePool<HurdlesHandler> (hurdle3);

		int i = 0;
		commulativeSpawnProbability = 0.0f;
		// Weights 2, 3, 5 give the table 2, 5, 10 and a total of 10.
		foreach(float probability in EnemyProbabilityInLevel) {

			commulativeSpawnProbability += probability;

			cumulativeProbability[i++] = commulativeSpawnProbability;

		}

		calculateEnemyProbabilityDelta ();

		SpawnPoints = new List<GameObject> ();
		foreach(Transform child in transform) {
			SpawnPoints.Add(child.gameObject);
		}

		StartCoroutine (spawnEnemyUnits ());


	}

	private void calculateEnemyProbabilityDelta() {

		for(int k=0;k<EnemyProbabilityDelta.Length;k++) {

			// The weight cancels out, so for a nonzero weight every delta equals the total weight
			// over totalEnemyInLevel: weights summing to 10 with 20 enemies give 0.5 each.
			EnemyProbabilityDelta[k] = EnemyProbabilityInLevel[k]/((totalEnemyInLevel * EnemyProbabilityInLevel[k])/commulativeSpawnProbability);
		}
	}

	private void updateEnemyProbability(int spawnedUnit) {

		EnemyProbabilityInLevel [spawnedUnit] = EnemyProbabilityInLevel [spawnedUnit] - EnemyProbabilityDelta[spawnedUnit];

	}

	private void calculateCommulativeProbability() {

		commulativeSpawnProbability = 0.0f;
		int i = 0;
		foreach(float probability in EnemyProbabilityInLevel) {
			
			commulativeSpawnProbability += probability;
			cumulativeProbability [i++] = commulativeSpawnProbability;
		}
		
	}

	private void resetLevelData() {

		if(counter >= totalEnemyInLevel)
			counter = 0;

	}


	IEnumerator spawnEnemyUnits() {
		resetLevelData ();

		while(counter < totalEnemyInLevel){
			yield return new WaitForSeconds(0.001f);
			if(!Constant.isGamePaused && !Constant.isLevelCompletedShown){ 
			// True on the first pass, when both are 0, and again when a burst ends; each case
			// waits 4.6 s, and all but the first switch the next gap to 0.2 s.
			if(swarmCount == commulativeEnemySpawnCount)
			{	
				if(!isFirstTimeSpawn)
					timeToSpawn = 0.2f;

				isFirstTimeSpawn = false;
				yield return new WaitForSeconds(4.6f);
			}

			

			if(Constant.isGameStarted)
			{

				if(counter < totalEnemyInLevel) {
					GameObject unit = getUnit();
					

					if(unit.GetComponent<CarBO>() != null)
					{
						unit.GetComponent<CarBO>().setEnemyStats(count);
					}
					else if(checkListCountItem(count,unit))
					{
						// Non-car units are hurdles; getUnit has just added the unit to the list
						// for count, so this holds whenever the hurdle used point 0 to 3, adding a
						// 2.2 s pause.
						timeToSpawn = 0.1f;
						yield return new WaitForSeconds(2.2f);
					}

					counter ++;
					totalTime = totalTime + timeToSpawn;
					Constant.spawnedEnemyCount = counter;

					increaseEnemyHealth();
					FireMissile();
			
				}

					// The wait and the next delay sit inside the started check, so until the game
					// starts the loop only polls every 0.001 s.
					yield return new WaitForSeconds(timeToSpawn); 

				
				timeToSpawn =  getSpawnDelta();
				}

			}
		}
	}

	void FireMissile()
	{
		// Missiles fire every 5th spawn while spawnDelta is above 1 and every 10th once it is 1 or
		// less, and only after the summed scheduled delays in totalTime pass 5.
		if (((counter % 5) == 0) && (totalTime > 5)) {
			if (spawnDelta > 1f) {
				if (((counter % 5) == 0))
						missileHandler.selectPositionPlusNumberOfMissileToSpawn (totalTime);
			} else if (((counter % 10) == 0)) {

					missileHandler.selectPositionPlusNumberOfMissileToSpawn (totalTime);
			}
		}
	}

	void increaseEnemyHealth()
	{
		if (((counter % 10) == 0)) {
			Constant.increaseHealth += 10;
		}
	}

	void showHardle()
	{
		if (((counter % 10) == 0)) {
			hardles.showHardle(getSpawnPoint());
		}
	}

	float getSpawnDelta() {
		if (spawnCount != 0) {
			// spawnCount is left unchanged here, so later calls keep returning 0 and raising
			// swarmCount until it reaches commulativeEnemySpawnCount.
			if (spawnCount % countToSpawnCommulative == 0 && swarmCount < commulativeEnemySpawnCount) {
				swarmCount ++;
				timeToSpawn = 0;
				return 0;
			}
		} 

		if (swarmCount == commulativeEnemySpawnCount) {
			countToSpawnCommulative = 0;
		} 

		// Reached on the first call and after each burst: both limits become 3 or 4, since the int
		// Range maximum is exclusive, and a 0.1 s gap is returned.
		if (countToSpawnCommulative == 0) {
			countToSpawnCommulative = UnityEngine.Random.Range (3, 5);
			commulativeEnemySpawnCount = UnityEngine.Random.Range (3, 5);
			swarmCount = 0;
			isFirstTime = true;
				return 0.1f;
		}



		// Gaps shrink by 0.8 strictly between 3 and 7 and by 0.5 elsewhere, then wrap to 3: from 4
		// they run 3.2, 2.4, 1.9, 1.4, 0.9, 0.4, then -0.1 becomes 3.
		if(spawnDelta > 3 && spawnDelta < 7)
		{
			spawnDelta = spawnDelta - 0.8f;
		}
		else
		{
			spawnDelta = spawnDelta - 0.5f;
		}

		if(spawnDelta <=0.15f)
		{
			spawnDelta = 3;
		}
		spawnCount ++;
		Constant.spawnDelta = spawnDelta;		
		return spawnDelta;
	}
	
	private bool checkListCountItem(int listNum,GameObject Obj)
	{
		if(listNum == 0 ) {	
			if(pos1ObjList.Contains(Obj))	{
				return true; 
			}
		}else if(listNum == 1 ) {	
			if(pos2ObjList.Contains(Obj)) {
				return true;
			}
		}else if(listNum == 2 ) {	
			if(pos3ObjList.Contains(Obj)) {
				return true;
			}
		}else if(listNum == 3 ) {	
			if(pos4ObjList.Contains(Obj)) {
				return true;
			}
		}
		return false;
	}

	IEnumerator pauseEnemys()
	{
		yield return new WaitForSeconds (2.5f);
		if(Constant.CURRENT_LEVEL == 1 || Constant.CURRENT_LEVEL == 2)
		{
			overlay.SetActive(true);
		
		}
		GameObject.FindGameObjectWithTag("TutorialHandler").transform.localPosition = new Vector3(GameObject.FindGameObjectWithTag("TutorialHandler").transform.localPosition.x,GameObject.FindGameObjectWithTag("TutorialHandler").transform.localPosition.y,-5);
	}

	IEnumerator updateProbabilityStats(int spawndUnit){
		yield return new WaitForSeconds (.5f);
	}

	public GameObject getSpawnPoint()
	{
		prevCount = count;
		// A nonzero delay picks a random point and, if that repeats the last one, steps to the
		// next index or, at the end, to the previous one: with 4 points a repeated 3 becomes 2.
		if (timeToSpawn != 0) {
			count = UnityEngine.Random.Range (0, SpawnPoints.Count);
			if (count == prevCount) {
				if ((count + 1) < SpawnPoints.Count) {
					count++;
				} else if ((count - 1) >= 0) {
					count--;
				}
					return SpawnPoints [count];
			} else {
					return SpawnPoints [count];
			}
		} else {
			// Burst spawns walk the points in order, burst spawn n using index n-1; the random
			// draw only matters when swarmCount exceeds the point count.
			count = UnityEngine.Random.Range (0, (commulativeEnemySpawnCount));
			if (swarmCount<=SpawnPoints.Count)
			{
				count = swarmCount - 1;
				return SpawnPoints [swarmCount - 1];
			}
			else
				return SpawnPoints [count];
		}
	}

	void AddObjectsToList(int listNumber,GameObject Obj)
	{
		if(listNumber == 0 ) {	
			pos1ObjList.Add(Obj);	
		}else if(listNumber == 1 ) {	
			pos2ObjList.Add(Obj);
		}else if(listNumber == 2 ) {	
			pos3ObjList.Add(Obj);
		}else if(listNumber == 3 ) {	
			pos4ObjList.Add(Obj);
		}
	}

	public void RemoveObjectsFromList(int listNumber,GameObject Obj)
	{
		if(listNumber == 0 ) {	
			pos1ObjList.Remove(Obj);	
		}else if(listNumber == 1 ) {	
			pos2ObjList.Remove(Obj);
		}else if(listNumber == 2 ) {	
			pos3ObjList.Remove(Obj);
		}else if(listNumber == 3 ) {	
			pos4ObjList.Remove(Obj);
		}
	}

	public void RemoveAllObject(int listNumber)
	{
		if(listNumber == 0 ) {	
			pos1ObjList.RemoveRange(0,pos1ObjList.Count);	
		}else if(listNumber == 1 ) {	
			pos2ObjList.RemoveRange(0,pos2ObjList.Count);
		}else if(listNumber == 2 ) {	
			pos3ObjList.RemoveRange(0,pos3ObjList.Count);
		}else if(listNumber == 3 ) {	
			pos4ObjList.RemoveRange(0,pos4ObjList.Count);
		}
	}

	GameObject getUnit() {

		// With the table 2, 5, 10 a roll of 4.2 picks type 1; if nothing matches, selectedEnemy
		// keeps its previous value.
		float probability = UnityEngine.Random.Range(0.0f, commulativeSpawnProbability);

		for (var i= 0; i < cumulativeProbability.Length; i++)
		{
			if(probability <= cumulativeProbability[i])
			{
				selectedEnemy = i;
				break;
			}
		}
		enemyUnitSpawnedCount [selectedEnemy] = enemyUnitSpawnedCount [selectedEnemy] + 1;
		updateEnemyProbability (selectedEnemy);
		calculateCommulativeProbability ();

		Vector3 pos = getSpawnPoint ().transform.localPosition;

		GameObject newSpawnUnit = getNewUnit(selectedEnemy,pos);

		if(newSpawnUnit.GetComponent<HurdlesHandler>() != null)
			newSpawnUnit.transform.position = new Vector3(pos.x,pos.y+400,pos.z);
		else
			newSpawnUnit.transform.position = pos;

		AddObjectsToList (count, newSpawnUnit);
		
		return newSpawnUnit;
	}
	
	GameObject getNewUnit(int id,Vector3 pos) {
		switch ((Constant.EnemyType)id) {
			case Constant.EnemyType.GREENCAR:
				return ObjectPool.Spawn<CarBO>(greenCar).gameObject;

			case Constant.EnemyType.WHITECAR:
				return ObjectPool.Spawn<CarBO>(whilteCar).gameObject;

			case Constant.EnemyType.ORANGECAR:
				return ObjectPool.Spawn<CarBO>(OrangeCar).gameObject;

			case Constant.EnemyType.PURPLECAR:
				return ObjectPool.Spawn<CarBO>(PurpleCar).gameObject;

			case Constant.EnemyType.TRUCK1:
				return ObjectPool.Spawn<CarBO>(truck1).gameObject;
				
			case Constant.EnemyType.TRUCK2:
				return ObjectPool.Spawn<CarBO>(truck2).gameObject;

			case Constant.EnemyType.HURDLE1:
				return ObjectPool.Spawn<HurdlesHandler>(hurdle1).gameObject;

			case Constant.EnemyType.HURDLE2:
				return ObjectPool.Spawn<HurdlesHandler>(hurdle2).gameObject;

			case Constant.EnemyType.HURDLE3:
				return ObjectPool.Spawn<HurdlesHandler>(hurdle3).gameObject;
				
			default:
				return null;
		}
		
		
	}

	public void getMovingOffsetAlongYAxis(GameObject enemySpawned)
	{
		// Shifts both x and y by a random whole number from 20 to 49.
		int offsetInX = UnityEngine.Random.Range(20,50 );
		int offsetInY = UnityEngine.Random.Range(20,50);
		enemySpawned.transform.localPosition =new Vector3(enemySpawned.transform.localPosition.x+offsetInX,
		                                                  enemySpawned.transform.localPosition.y+offsetInY, 
		                                                  enemySpawned.transform.localPosition.z);
	}

}

/*
 * launchStrike spawns one missile from the pool at the gangster's fire position and launches it at
 * the enemy as a real missile. Start must already have run to create the pool for MissilePrefab.
 */
using UnityEngine;

public class AirstrikeScript : MonoBehaviour 
{
	private const int MAX_STRIKE_COUNT = 8;
	
	private int RANDOM_STRIKE_COUNT = 0;
	
	private GameObject[] EnemyTanks;
	private GameObject PlayerTank;
	
	
	[SerializeField]
	private AirstrikeMissileScript MissilePrefab;
	private Vector3[]  bombSpawnPos = new Vector3[4]
												{new Vector3(0, 650, -10), new Vector3(700, 650, -10), new Vector3(0, -150, -10), new Vector3(700, -150, -10)};
		
	void Start () 
	{
		MissilePrefab.CreatePool();
	}

	public void launchStrike(GameObject enemy, GameObject gangster)
	{
		// The position comes from the child path "t1" then "FirePosition"; FindChild returns null
		// when either name is missing, and reading the position then throws.
		Vector3 missile_pool_position = gangster.transform.FindChild("t1").transform.FindChild("FirePosition").position;
		AirstrikeMissileScript missileScript = MissilePrefab.Spawn(missile_pool_position);
		missileScript.launchMissile(enemy, false);		
	}
}

/*
 * Calls startGame from Start; startGame and ChangeDirection have empty bodies.
 */
using UnityEngine;

public class GameplayController : MonoBehaviour {
	public SpawnManager spawnManager;
	// Use this for initialization
	void Start () {
		startGame ();
	}

	public void startGame()
	{

	}

	public void ChangeDirection()
	{
	}
}

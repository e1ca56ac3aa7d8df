using UnityEngine;

/**
 * 
 * This class is used to update the score of the goldcoin when it destroys one of the enemy in the game. This scores are also shown in the respective class.
 * 
 * the class aslo handles the movement of the gold coins which comes out when the user destroys any enenmy in the game. How many coins will come out is the
 * controller of the maximum coins attached to the associated gameobject.
 * 
 * **/
public class CarCoinsHandler : MonoBehaviour {

	private GameObject[] coins;				// the array of gold coins attached to the given object
	private GameObject coinObj;					// the gameobject which is added on co-scene with the same objects
	public int coinSize = 1;                    // the number of gold coins to come when the user kills one of the enemy in the game
	private GameObject player;


	void Start () {
	
		player = GameObject.FindGameObjectWithTag("Player");

	}
	
	public void moveGoldCoins()
	{

		coins = new GameObject[coinSize];
	
		for(int i = 0; i < coinSize; i++)
		{
			GameObject coinObj = (GameObject)Instantiate(Resources.Load ("Coins")); // creating a copy of the object

			coinObj.transform.localPosition = new Vector3(transform.parent.localPosition.x, transform.parent.localPosition.y,transform.parent.localPosition.z); 
			coins[i] = coinObj;
		}
	}

	void Update () {
	}
}

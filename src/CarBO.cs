using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


/*
 * All the enemy conrol in the game is handled by this script. This is same for both enemy as well as boss characters.
 * 
 * The script controls the Y movenets, health, trigger interactions, fire effects, power ups, life bar positions and other explosion
 * of the vehicles.
 * 
 * The same script is shared across the enemy, boss, parent and child script. The needed value are modifited accordingly.
 * 
 * The icon images which are assignable shows you the area where the value of that parameter is used.
 * 
 * The low level script contronls the functionality and animation in common way but is assignable with the different particle or animation effect.
 * 
 */
public class CarBO : MonoBehaviour {

	public int unlockLevel = 1;               //Tells in which level enemy will spawn
	public int cashGained = 50;               //How much money will be awarded onne
	public float timeToMove = 6f;             //how fast the enemy enter the screen. Value in seconds.

	public float attack= 6f;                  //How fast the enemy fires 
	public float damage = 10f;                //How much damage does enemy attack will incur.
	public int score = 10;                    //How much score user get after killing. Scores in this game is another kind of currency

	private PowerUpHandler powerUpsHandler;		//power up controller if any defined for the vehicle

	public float speed;                         //Speed of the vehicle. This speed if for the vertical speed which the enemy follows after entering the screen..
	public float MaxY;                          //How low does that vehicle go after moving through the screne and until it gets destroyed.
	public GameObject healthBar;				//Associative life bar which indcates the player current health four a particular vehicle.
	private int listNum;						//List number indicate which list hardware the current enemy is associted with
	public TextMesh scoresText;					//Displays the score gained after killing an enemy
	private int[] BIG_FISH_HEALTH_UPGRADE = {200, 150, 70, 80, 90, 100, 100, 100, 100, 100 }; //Life upgring for the child boss vehicle after defeating mustang

	/*
	 * check the setEnemyStats() function for further details
	 */
	public int MaxHealth = 100;                         //The Maximum life a vehicle can hold. Make sure to change the Max Health of an enemy in the setEnemyStats() function
	private int EnemyHealth;                             //Current health the vehicle holds. This is update during interactions with the player.

	public GameObject blast;                  //Explosion animation on death of an enemy.
	private float maxSpeed = 400f;           //For Car when enters the screen this is the speed of its verticle movement

	private Vector3 driverPos;                 
	private Quaternion driverRotation;        
    public bool isObjectCollided = false;       //True, if the objects is currently coolided with the player
	private GameObject destination;             //Call function when the enemy and player coliides.
	public Color[] HitColorShade;                         //Change in the color of the vehicle when it is attacing or gets hit
	private Color colorStart,colorEnd;          // holds the score color value
	
	void Start (){
		powerUpsHandler = GameObject.FindGameObjectWithTag("PowerUpHandler").GetComponent<PowerUpHandler>();
		MaxHealth += Constant.increaseHealth;
		EnemyHealth = MaxHealth;

		if(Constant.spawnDelta < 7 && Constant.spawnDelta >= 4)
			speed = 80f;
		else 
			if(Constant.spawnDelta < 4 && Constant.spawnDelta >= 2)
				speed = 90f;
			else
				speed = UnityEngine.Random.Range(90,100);  //randomly chooes the speed for each spawn
		
		healthBar.SetActive(false);
	}

	public void moveObjectOnStart() {

		// moving the enemy object accross the screen to the bottom one the screen loads. This is done with the help of the iTView tool to create rigid vertical movement.

		iTween.MoveTo(gameObject, iTween.Hash("y", gameObject.transform.localPosition.y - 1000f, "time", timeToMove, 
		                                      "easetype", iTween.EaseType.linear, "oncomplete", "flip",
		                                      "looptype", iTween.LoopType.none, "islocal", true));
	}

	/*
	 * The itview library contains the animations in the form of rotation which can be performed with the game objects. Flip function is used to
	 * disable the animation and destroy the game object once it completes the flip angle.
	 * 
	 */
	void flip()
	{
		Destroy(gameObject.GetComponent<iTween>());
		Destroy(gameObject);
	}
	
	void Update () 
	{
		if (Constant.isGamePaused || isObjectCollided) {
			transform.Translate (Vector3.down * Time.deltaTime * 0);     // When the game is paused, or user is in collidion with any object the object stops its animation
		} else {
			if (transform.localPosition.y < -596.3648f) {    // when the object reaches this Y position on the screen it gets detroyed.
                 
				updateSpawnerList();  // upadting the spawn list, so that newer object can be spawned in the objects place in the given list.
				Destroy(gameObject.GetComponent<iTween>());
				Destroy(gameObject);
			}

			// Moving the object on the screen by controlling the vertical speeds. Speed is the speed controller in the unity hiearchy.
			transform.position = Vector3.MoveTowards (transform.position, new Vector3 (transform.position.x, -600f,transform.position.z), Time.deltaTime * speed);
		}
	}
	
	// This section is used to control the position oof the enemies vehicle
	void OnTriggerEnter (Collider collider)
	{
		if(collider.gameObject.tag.Equals("enemy"))
		{
			// checking if the enemy that are about to collide has a enemy script attached to evaluate their position.
			CarBO prop  = collider.gameObject.GetComponent<CarBO>();
			if(prop !=null)
			{
				// If they are as per the mustang, then the oncoming enemy are moved upward to allow mustang to smootly travel thorugh the oncoming objects.
				StartCoroutine(moveObjectUpWards(prop));
		    }
		}
	}


	IEnumerator moveObjectUpWards(CarBO prop)
	{
		iTween.MoveTo(prop.gameObject, iTween.Hash("x",prop.transform.localPosition.x, "y", prop.transform.localPosition.y + 30 , "time", 0.45, 
		                                           "easetype", iTween.EaseType.linear, 
		                                           "looptype", iTween.LoopType.none, "islocal", true));
		yield return new WaitForSeconds(0.45f);

	}

	/*
	 * This function is called when the user collides with the player. It decreasea the amount of health of the enemy based on the damage cast by the user
	 * It also check whethere the vehicle has any remainng health left or not, and the kills the enemy when the health value boils down to zero.
	 * 
	 * Also the braking of the progress bar and the transition in its colors is performed.]
	 * 
	 */
	public void updateHealth(int delta) {
		EnemyHealth -= delta;
		
		float health = (float)EnemyHealth / MaxHealth;
		healthBar.SetActive(true);
		healthBar.gameObject.transform.localScale = new Vector3(health, 1f, 1f);
		updateProgressBarColor(health);
		
		StartCoroutine(fireEffect());
		
		
		if (EnemyHealth <= 0) {
			Destroy(gameObject.GetComponent<iTween>());
			healthBar.gameObject.transform.localScale = new Vector3(0f, 1f, 1f);
			updateSpawnerList();
			BlastAnim();
		}
		
		
	}

	/* This function updates the rest of the enemies in the game list, so that it respond to the dead of the current vehicle and
	 * do not spawn a new one at this point of game in the same list.
	 * 
	 * All the spawns which have reached this fuction will be eliminate one by one on every death of an enemy.
	*/
	void updateSpawnerList()
	{
		GameObject.FindGameObjectWithTag("EnemySpawnerManager").GetComponent<EnemySpawnerScriptCSS>().RemoveObjectsFromList(listNum, gameObject);
	}

	/**
	 * updates the progress bar of the vehicle associative with its presence on the screen with respect to the remaining Health.
	 * 
	 * The function also tends to update the colour change of the progress bar with the proper font color sprites for the values.
	 * 
	 * **/
	void updateProgressBarColor(float health)
	{
		
		if (health <= 1f && health > 0.7) {
			Color32 newColor = new Color32(42, 150, 64, 255);
			healthBar.gameObject.GetComponent<tk2dSprite>().color = newColor;
		} 
		else if (health <= 0.7 && health > 0.4) {
			Color32 newColor = new Color32(255, 133, 0, 255);
			healthBar.gameObject.GetComponent<tk2dSprite>().color = newColor;
		} 
		else if (health <= 0.4) {
			Color32 newColor = new Color32(255, 0, 0, 255);
			healthBar.gameObject.GetComponent<tk2dSprite>().color = newColor;
		} 
	}
	
	
	//The will change vehicle color to red everytime it take damae or enter into a collison
	IEnumerator fireEffect()
	{
		gameObject.transform.FindChild("car").GetComponent<tk2dSprite>().color = HitColorShade[1];
		yield return new WaitForSeconds(0.1f);
		gameObject.transform.FindChild("car").GetComponent<tk2dSprite>().color = HitColorShade[0];
		
	}

	/**
	 * callback to the explosion function created specifcally to run to the animation on the part of enemy Class. Every vehcile may have their specifc 
	 * and personalized blast animation.
	 * 
	 * **/
	void BlastAnim() {

		StartCoroutine(playBlastAnimation());

	}

	/**
	 * This function creates the deatsh blast animation for the enemy as well as the boss vehcile in the game.
	 * 
	 * The animation used tk2d sprite and plays the animation frame by frame. The other control in term of the score update, power ups, and different
	 * effect for the child vehcile and other boss vehcile is handled here.
	 * 
	 * Some of the parent and the boss vehciles in the game runs the current life percenatage bar when they are exploding.
	 * **/
	IEnumerator playBlastAnimation()
	{
		gameObject.transform.collider.enabled = false;
		gameObject.transform.FindChild("car").gameObject.SetActive(false);
		blast.gameObject.SetActive(true);

		yield return new WaitForSeconds(0.1f);
        
        if(gameObject.transform.FindChild("coins") != null)
        {
             gameObject.transform.FindChild("coins").GetComponent<CarCoinsHandler>().moveGoldCoins();
             gameObject.transform.FindChild("coins").gameObject.transform.parent = null;
        }
            
		yield return new WaitForSeconds(0.25f);
		blast.gameObject.SetActive(false);        

		StartCoroutine(showScore());
	}

	IEnumerator showScore()
	{
		scoresText.transform.parent = null;

        if(Constant.shouldDoubleScore )
        {
             scoresText.text = (score*2).ToString() + " (*2)";
        }
        else
        {
            scoresText.text = score.ToString ();
        }
		

        

		yield return new WaitForSeconds(0.1f);
		StartCoroutine(Fade(scoresText.gameObject, 1.5f, 0f));
	}
	
	/**
	 * 
	 * Scores in the game is another kind of the currency which the user get for every vechile they destroyed. The complete funciton gives the animation of the 
	 * score text and fade out over a period of time. This is done to highlight the difference between the score value gained for the diffent vehciles. The boss 
	 * vehciles in the game comes with the bigger score values
	 * 
	 * **/

	IEnumerator Fade(GameObject text, float time, float targetAlpha)
	{
		text.SetActive(true);
		
		iTween.MoveTo(text, iTween.Hash("y", text.transform.localPosition.y + 30f, "time", 0.5f, 
		                                "easetype", iTween.EaseType.linear, 
		                                "looptype", iTween.LoopType.none, "islocal", true)); 
		
		showPowerUp();
		yield return new WaitForSeconds(0.5f);
		Destroy(scoresText.GetComponent<iTween>());
		text.GetComponent<TextMesh>().color = colorEnd;
		Destroy(scoresText.gameObject);	
		yield return new WaitForSeconds(0.02f);
	}


	/**
	 * This calls the associate class to drop a power up to a given pttaern after each enemy destroyed. In the primary levels 
	 * all the kind of enemy is dequesed for that level with the usual probability to drop a power up. 
	 * 
	 * In the final levels, the user goes for a depreciation in the power up drop after the daefeating the same enemy.
	 * 
	 * More details for this money changes are given on the assosicated class for the same
	 * 
	 * **/
	public void showPowerUp()
	{

		Constant.totalKilledEnemiesCount++;

		if (Constant.totalKilledEnemiesCount % 5 == 0) {
			powerUpsHandler.checkAndCalulatePowerUpProbability(gameObject.transform.localPosition);
		}
		
		
	}


	/**
	 * This function is used to set the enemy attributes before the object enters the scree. This includes setting their health level. Although the 
	 * verticle speed is set by randomly generating it, the other varibale attributes are set directly with the use of this function.
	 * 
	 * The class also contains a instance to get the boss enemies which need to a bit different attributes than the other enemies/parent vehciles in the game.
	 * 
	 * **/
	public void setEnemyStats(int count) {
		
		listNum = count;
		EnemyBO BO = GetComponent<EnemyBO>();
		int RandomHealth = 1;
		
		BO.setEnemyMaxHealth(MaxHealth);
		BO.setEnemyCurrentHealth(EnemyHealth);
		
		if (BO.getEnemyCurrentHealth() <= 0) {
		}
	}
	
}

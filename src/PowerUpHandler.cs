using UnityEngine;

public class PowerUpHandler : MonoBehaviour {

	private Vector3 powerUpPosition;
	private float[] cumulativeProbability;
	private float[] PowerUpProbabilityDelta;
	private float commulativeSpawnProbability;

	float MangetProbability = 0.3f;
	float doubleScoreProbility = 0.4f;
	float doubleFireProbablity = 0.1f;
	float bonusProbabilty = 0.1f;
		
	Constant.PowerUpType[] powerUpArray;
	int selectedPowerUp;



	void Start () {
		powerUpArray = new Constant.PowerUpType[4];
		
		powerUpArray[0] = Constant.PowerUpType.SHOWMAGNET;	
		powerUpArray[1] = Constant.PowerUpType.DOUBLESCORE;
		powerUpArray[2] = Constant.PowerUpType.DOUBLEFIRE;
		powerUpArray[3] = Constant.PowerUpType.BONUS;
	
		
		cumulativeProbability = new float[4];
		PowerUpProbabilityDelta = new float[4];

		commulativeSpawnProbability += MangetProbability;
		commulativeSpawnProbability += doubleScoreProbility;
		commulativeSpawnProbability += doubleFireProbablity;
		commulativeSpawnProbability += bonusProbabilty; 
		
		cumulativeProbability[0] = MangetProbability;
		cumulativeProbability[1] = doubleScoreProbility;
		cumulativeProbability[2] = doubleFireProbablity;
		cumulativeProbability[3] = bonusProbabilty;
		
		calculatePowerUpProbabilityDelta ();

	}

	// This function checks if the powerup can be spawned randomly, then calculates the probability, and  sets the powerup at the given position.
	public void checkAndCalulatePowerUpProbability(Vector3 powerUpPos){
		powerUpPosition = powerUpPos;
		onPowerUpRecieved(getPowerUp());

	}

	private void calculatePowerUpProbabilityDelta(){
		for(int i=0;i<PowerUpProbabilityDelta.Length;i++){
			PowerUpProbabilityDelta[i] = PowerUpProbabilityDelta[i]/(4 * cumulativeProbability[i]/commulativeSpawnProbability);
		}
	}

	
	private void calculateCommulativeProbability(){
		commulativeSpawnProbability = 0;
		int i=0;
		foreach(float value in cumulativeProbability){
			commulativeSpawnProbability += value;
			cumulativeProbability[i++] = commulativeSpawnProbability;
		}
	}
	
	private void updatePowerUpProbability(int spawnedUnit){
		cumulativeProbability[spawnedUnit] -= PowerUpProbabilityDelta[spawnedUnit];
	}


	void Update () {
	
	}


	public Constant.PowerUpType getPowerUp(){
		float randomSpawn = Random.Range (0, commulativeSpawnProbability);
		// Find which enemy should be selected whether the random value is lesss than the commulativeProbability array.
		for (int i=0; i<cumulativeProbability.Length; i++) {
			if (randomSpawn <= cumulativeProbability [i]) {
				selectedPowerUp = i;
				break;
			}
		}

		// Once the bug is selected, next time it should't be that likely to spawn. So we change the cumulativeProbability value annd update the prob array.
		cumulativeProbability[selectedPowerUp] ++;
		updatePowerUpProbability(selectedPowerUp);

		// Threfore, we recalculate the commulative probability.
		calculateCommulativeProbability ();

		// Return the selected game object.
		return powerUpArray[selectedPowerUp];

	}

	public void showPowerUp(){
		onPowerUpRecieved (powerUpArray[Random.Range(0,4)]);
	}

	public void onPowerUpRecieved(Constant.PowerUpType selectedPowerUp){
		if(selectedPowerUp.Equals(Constant.PowerUpType.DOUBLEFIRE)){
			GameObject doubleShoot = (GameObject)Instantiate(Resources.Load("DoubleFire"));
			doubleShoot.transform.localPosition = powerUpPosition;
		}
		else if(selectedPowerUp.Equals(Constant.PowerUpType.DOUBLESCORE)){
			GameObject doubleScore = (GameObject)Instantiate(Resources.Load("DoubleScores"));
			doubleScore.transform.localPosition = powerUpPosition;
		}
		else if(selectedPowerUp.Equals(Constant.PowerUpType.SHOWMAGNET)){
			GameObject magnetShield = (GameObject)Instantiate(Resources.Load("Magnet"));
			magnetShield.transform.localPosition = powerUpPosition;
		}
		else if(selectedPowerUp.Equals(Constant.PowerUpType.BONUS)){
			GameObject bonusStar = (GameObject)Instantiate(Resources.Load("BonusStar"));
			bonusStar.transform.localPosition = powerUpPosition;
		}
	}
}

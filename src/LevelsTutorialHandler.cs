using UnityEngine;

public class LevelsTutorialHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

    private GameObject lvl1Tutorial;

	void OnBecameVisible(){

		// -- Added for the Level 4 Specifically //
		if(Constant.CURRENT_LEVEL == 4 && !PreferenceManager.getHasTutorialPlayed(Constant.CURRENT_LEVEL)){
			GameObject.FindGameObjectWithTag("TutorialHandler").transform.FindChild("step1").GetComponent<TutorialStep>().Level4Tutorial();
		}

		// -- Added for the Level 5 Specifically
		if(Constant.CURRENT_LEVEL == 5){
			GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(1);
		}
		
		// Level 3 - The Tutorial For When We are Started Late in The Level.
		
		if(Constant.CURRENT_LEVEL == 3 && !PreferenceManager.getHasTutorialPlayed(Constant.CURRENT_LEVEL)){
			if(Constant.AliveEnemyCount == 0){
				GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(4);	
			}else{
				GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(2);	
			}
		}
	}
}

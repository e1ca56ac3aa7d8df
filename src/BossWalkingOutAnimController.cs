/*
 * Walks the boss off screen in three timed iTween legs and fails the level if it is still alive
 * when the last leg ends. Each leg runs only if the Enemy component still reports isAlive, so a
 * kill stops later legs from starting. Each wait equals its tween's duration, so the legs never
 * overlap.
 */
using UnityEngine;
using System.Collections;

public class BossWalkingOutAnimController : MonoBehaviour {
	public GameObject enemy;
	public GameObject dummy;
	public tk2dSpriteAnimator anim;
	public float movingOffset = 400;
	public float time = 7;
	
	// Use this for initialization
	void Start () {
		StartCoroutine("animRoutine");
	}
	
	IEnumerator animRoutine(){
		if(GetComponent<Enemy>().isAlive){
			yield return new WaitForSeconds(0);
			if(GetComponent<Enemy>().isAlive){
				iTween.MoveTo(gameObject, iTween.Hash("x",gameObject.transform.localPosition.x+350,"time", 3, "easetype", iTween.EaseType.linear,"oncomplete","flip", "looptype", iTween.LoopType.none,"islocal",true));
			}
			yield return new WaitForSeconds(3);
			if(GetComponent<Enemy>().isAlive){
				enemy.SetActive(false);
				dummy.SetActive(true);
				// Second leg: the enemy object is swapped for the dummy and the boss moves +170 x
				// and -95 y over 2 s. The third leg swaps the enemy back and moves +400 x over 4
				// s.
				iTween.MoveTo(gameObject, iTween.Hash("x",gameObject.transform.localPosition.x+170,"y",gameObject.transform.localPosition.y-95, "time", 2, "easetype", iTween.EaseType.linear,"oncomplete","flip", "looptype", iTween.LoopType.none,"islocal",true));
			}
			yield return new WaitForSeconds(2);
			if(GetComponent<Enemy>().isAlive){
				enemy.SetActive(true);
				dummy.SetActive(false);
				// Only this last leg's oncomplete reaches levelFail. The two earlier legs call
				// flip, which does nothing.
				iTween.MoveTo(gameObject, iTween.Hash("x",gameObject.transform.localPosition.x+400, "time", 4, "easetype", iTween.EaseType.linear,"oncomplete","levelFail", "looptype", iTween.LoopType.none,"islocal",true));
			}
			yield return new WaitForSeconds(4);
		}
	}
	
	public void levelFail(){
		// Requires an object tagged GameRoot that carries a GameplayScript.
		GameObject.FindGameObjectWithTag("GameRoot").GetComponent<GameplayScript>().hud.showLevelFailPanel();
	}
	
	public void flip(){
	}
}

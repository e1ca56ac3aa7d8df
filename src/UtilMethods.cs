/*
 * Static helpers for game scripts: an angle between points, tag checks, ignoring collisions among
 * tagged objects, and two coroutines that animate a TextMesh by counting a number or typing text.
 * The coroutines need a MonoBehaviour to run them, which AnimateTextString takes as its first
 * argument.
 */
using System;
using UnityEngine;
using System.Collections;

public class UtilMethods {

	
  /// <summary>
  /// Returns radians from the positive x axis, from -π to π. From (0,0) to (1,1) gives π/4.
  /// </summary>
  public	static  float getAngle(Vector2 destVect, Vector2 startVect){
		float x = destVect.x - startVect.x;
		float y = destVect.y - startVect.y;
		return Mathf.Atan2(y,x);
	}

  /// <summary>
  /// Matches when the tag contains pTag anywhere, so a tag of "EnemyTank" matches "Enemy". An empty
  /// array gives false.
  /// </summary>
  public	static  bool checkTag(GameObject[] objectArray,String pTag){
        Debug.Log("in check tag");
        foreach (GameObject gameObject in objectArray) {
        if(gameObject.tag.Contains(pTag)){
				return true;
			}
	}
        return false;
}

	public static  bool checkTag(GameObject checkedObject,String pTag){
        
		if(checkedObject.tag.Contains(pTag)){
			return true;
		}
		return false;
	}

    public static  void ignoreCollision(GameObject currentObject,String tag){
        GameObject [] enemyObjects = GameObject.FindGameObjectsWithTag(tag);
        foreach (GameObject enemyTank in enemyObjects) {
            if(enemyTank!=currentObject){
                Physics.IgnoreCollision (currentObject.collider, enemyTank.collider);
            }
        }
    }
    public static  void ignoreCollisionForTanks(GameObject currentObject,String tag,GameObject dontIgnore){
        GameObject [] enemyObjects = GameObject.FindGameObjectsWithTag(tag);
        foreach (GameObject enemyTank in enemyObjects) {
            if(enemyTank!=dontIgnore){
                Physics.IgnoreCollision (currentObject.collider, enemyTank.collider);
            }
        }
    }




	/// <summary>
	/// Moves from toward to at a fixed rate: 0 to 100 over 2 s counts up 50 per second. It ends by
	/// showing to exactly, and equal values skip both loops.
	/// </summary>
	public	static  IEnumerator animateTextCoroutine(TextMesh txt, float from, float to, float time) {
		float speed = (to - from) / time;
		if(speed > 0) {
			while(from < to) {
				from += speed * Time.deltaTime;
				yield return 0;
				txt.text = ((int)from).ToString();
			}
		}else{
			while(from > to) {
				from += speed * Time.deltaTime;
				yield return 0;
				txt.text = ((int)from).ToString();
			}
		}
		txt.text = ((int)to).ToString();
	}

	
	public static void AnimateTextString(MonoBehaviour mono,TextMesh txt, string text, float time) {
		mono.StartCoroutine (animateTextCoroutine (txt, text, time));
	}
	//time is how long the animation should last
	 static IEnumerator animateTextCoroutine(TextMesh txt, string text, float time) {
		float interval = time / text.Length;
		txt.text = string.Empty;
		for(int i = 0; i < text.Length; i++) {
			txt.text += text[i];
			yield return new WaitForSeconds(interval);
		}
		txt.text = text;
	}
}

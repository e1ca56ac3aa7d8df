/*
 * Plays clips from the pianoSounds array: a two-clip sequence through a coroutine, a failure clip,
 * and a high-score clip delayed by two seconds.
 */
using UnityEngine;
using System.Collections;

public class GamePlaySoundManager : MonoBehaviour {

	public AudioSource[] pianoSounds;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void playSound(){
		StartCoroutine (playSounds ());
	}

	IEnumerator playSounds(){
		pianoSounds [0].Play ();
		yield return new WaitForSeconds(1);
		pianoSounds [1].Play ();
		yield return new WaitForSeconds(0.3f);
	}

	public void playSoundOnFailour(){
		// Indices 12 and 13 mean the array needs at least 14 entries.
		pianoSounds [13].Play ();
	}

	public void playSoundOnHighScore(){
		Invoke ("playSoundOnHighScoreAfterDelay", 2);
	}

	public void playSoundOnHighScoreAfterDelay(){
		pianoSounds [12].Play ();
	}
}

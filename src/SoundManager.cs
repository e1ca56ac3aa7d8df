/*
 * Plays sounds from an inspector-filled array of audio sources picked by fixed index, so the array
 * needs at least 14 entries for the failure sound at index 13.
 */
using UnityEngine;
using System.Collections;

public class SoundManager  : MonoBehaviour {
	public AudioSource[] pianoSounds;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void playSound() {
		pianoSounds[0].Play ();
	}

	IEnumerator playSounds() {
		pianoSounds[0].Play ();
		yield return new WaitForSeconds( 0.1F );
		pianoSounds[1].Play ();
		yield return new WaitForSeconds( 0.3f );
		pianoSounds[2].Play ();
	}

	public void playSoundOnFailour() {
		pianoSounds[13].Play ();
	}

	public void playSoundOnHighScore() {
		// Invoke finds the method by its name string, so renaming playSoundOnHighScoreAfterDelay
		// would silently stop the delayed sound.
		Invoke ("playSoundOnHighScoreAfterDelay", 2f);
	}

	public void playSoundOnHighScoreAfterDelay(){ pianoSounds[12].Play ();}
}

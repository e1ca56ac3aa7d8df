/*
 * Keeps the first music player alive across scene loads and starts it. Later instances neither
 * persist nor call Play.
 */
using UnityEngine;

public class BGAudio : MonoBehaviour {
	// Use this for initialization
	
	private static int objectCounts = 0;
	
	void Start () {
		objectCounts++;
		if(objectCounts == 1){
			DontDestroyOnLoad(gameObject);
			audio.Play();
		}
	}
	
	public void StopGameMusic(){
		audio.Stop();
	}
	
	public void PlayGameMusic(){
		audio.Play();
	}

}

/*
 * When it starts, it uses iTween to move the object linearly back and forth forever between its
 * local position and local point (165, 0, -1). Each leg takes time seconds.
 */
using UnityEngine;

public class AnimatedCircle : MonoBehaviour {

        // Use this for initialization
        public float time = 1.7f;
        void Start () {
            iTween.MoveTo(gameObject, iTween.Hash("name","Car", "position", new Vector3(165f, 0, -1), "time", time, "easetype", iTween.EaseType.linear,"looptype", iTween.LoopType.pingPong,"islocal", true,"oncomplete", "PauseTween", "oncompletetarget", gameObject));
    
    
    
        }
    // Update is called once per frame
	void Update () {
	 
	}
}

/*
 * Each time this object becomes visible to a camera, it asks the TutorialHandler on the object
 * tagged TutorialHandler to move to tutorialStep.
 */
using UnityEngine;

public class TutorialTrigger : MonoBehaviour {


    
    public int tutorialStep;
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
 
  void OnBecameVisible() {
          
           GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(tutorialStep);
        }
}

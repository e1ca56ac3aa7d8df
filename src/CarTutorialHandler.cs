/*
 * Shows a one-time tutorial step for currentLevel. Start hides it at once if PreferenceManager
 * already marks that level's tutorial as played. When onDonePressed runs, it saves the played flag
 * and hides done. After waitForSeconds it hides the step1 child, shows text for one second, shows
 * nextStep and deactivates this object.
 */
using UnityEngine;
using System.Collections;

public class CarTutorialHandler : MonoBehaviour {

    public int currentLevel;
    public float waitForSeconds;

    public GameObject text, nextStep, done;

	// Use this for initialization
	void Start () {
        if(PreferenceManager.getHasTutorialPlayed(currentLevel))
        {
            gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    void onDonePressed()
    {
        // Saved before the delay, so the flag persists even if this object is disabled while the
        // coroutine is still waiting.
        PreferenceManager.setTutorialPlayed(currentLevel);
        if(done != null)
        {
            done.SetActive(false);
        }
        StartCoroutine(onDonePressedAction());
    }

    IEnumerator onDonePressedAction()
    {
        yield return new WaitForSeconds(waitForSeconds);

        if (gameObject.transform.FindChild("step1") != null)
        {
            gameObject.transform.FindChild("step1").gameObject.SetActive(false);
        }

        if (text != null)
        {
            text.SetActive(true);
            yield return new WaitForSeconds(1);
            text.SetActive(false);
        }

        if (nextStep != null)
        {
            nextStep.SetActive(true);
        }

        gameObject.SetActive(false);
    }

}

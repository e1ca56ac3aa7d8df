/*
 * The tutorial of a shooter level, on the object tagged TutorialHandler; level is the level it
 * teaches. Its children are the steps "step1", "step2", ...; moveNext shows the one asked for and
 * hides the rest. A tutorial already played when the level starts shows no step.
 */
using UnityEngine;

public class TutorialHandler : MonoBehaviour {

	public int level;

	private bool isPlayed;

	void Start () {
		isPlayed = PreferenceManager.getHasTutorialPlayed(level);
		if (isPlayed) {
			showStep(0);
		}
	}

	public void moveNext (int step) {
		if (!isPlayed) {
			showStep(step);
		}
	}

	private void showStep (int step) {
		foreach (Transform child in transform) {
			child.gameObject.SetActive(child.name == "step" + step);
		}
	}
}

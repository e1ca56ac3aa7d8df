/*
 * A step of a level's tutorial (the child "step1" of the TutorialHandler object). Level 4's
 * tutorial is this step alone: LevelsTutorialHandler shows it, and it hides again after showTime
 * seconds, as CarTutorialHandler's steps do.
 */
using UnityEngine;
using System.Collections;

public class TutorialStep : MonoBehaviour {

	public float showTime = 3;

	public void Level4Tutorial () {
		gameObject.SetActive(true);
		StartCoroutine(hideStep());
	}

	IEnumerator hideStep () {
		yield return new WaitForSeconds(showTime);
		gameObject.SetActive(false);
	}
}

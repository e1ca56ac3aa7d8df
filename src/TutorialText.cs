/*
 * Types out a TextMesh's authored text letter by letter on start. Start saves and clears the text,
 * then the coroutine adds one character every time divided by length seconds: 2 s over 10
 * characters adds one every 0.2 s. It finishes by setting the full text.
 */
using UnityEngine;
using System.Collections;

public class TutorialText : MonoBehaviour {
    public float time;
	// Use this for initialization
	void Start () {
        
        TextMesh mesh = gameObject.GetComponent<TextMesh>();
       
        string txt = mesh.text;
       
        mesh.text = string.Empty;
        AnimateTextString(mesh, txt, time);
        }
      
	
	
	public void AnimateTextString(TextMesh txt, string text, float time) {
		StartCoroutine (animateTextCoroutine (txt, text, time));
	}
	//time is how long the animation should last
	IEnumerator animateTextCoroutine(TextMesh txt, string text, float time) {
		float interval = time / text.Length;
		txt.text = string.Empty;
		for(int i = 0; i < text.Length; i++) {
			txt.text += text[i];
			yield return new WaitForSeconds(interval);
		}
		txt.text = text;
	}

	
}

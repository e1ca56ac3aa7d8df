/*
 * Shatters a glass object on its first bullet hit. The hit plays the sound and places the
 * particles at the contact point, and 0.3 s later it emits particles and hides the glass. After
 * another 1.7 s, emission stops and the particles are hidden. isSoundPlayed keeps it to one run.
 */
using UnityEngine;

public class MirrorScript : MonoBehaviour {

	bool isSoundPlayed;
	public GameObject particles;
	public GameObject Glass;

	// Use this for initialization
	void Start () {
	
	}

	public void playAnimation()
	{
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void OnCollisionEnter2D(Collision2D collision)
	{
		if(collision.gameObject.tag.Equals ("Bullet") && !isSoundPlayed)
		{
			isSoundPlayed = true;
			particles.transform.position=new Vector3( collision.contacts[0].point.x,collision.contacts[0].point.y, collision.transform.localPosition.z);
			audio.Play();
			Invoke("disableGO", 0.3f);
		}
	}

	void disableGO()
	{
		particles.gameObject.SetActive (true);
		particles.particleEmitter.Emit ();
		Glass.SetActive (false);
		Invoke ("disableGlass", 1.7f);
	}

	void disableGlass()
	{
		particles.particleEmitter.emit = false;
		particles.gameObject.SetActive (false);
	}
}

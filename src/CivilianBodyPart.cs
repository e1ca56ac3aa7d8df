/*
 * Passes 2D collisions on a civilian body part to its Civilian. Contact with a live enemy, spikes
 * or a bullet calls die, and a balloon shot hands the collision to attachBallon.
 */
using UnityEngine;

public class CivilianBodyPart : MonoBehaviour {

    public Civilian civilian;

	// Use this for initialization
	void Start () {	
	}

	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter2D(Collision2D colObj)
    {
        if (colObj.gameObject.tag == "enemy")
        {
            // An enemy-tagged object kills only while its enemy is alive, whether it is the Enemy
            // itself or one of its ragdoll parts or head; contact with a dead enemy's body does
            // nothing here.
            if ((colObj.gameObject.GetComponent<Enemy>() != null 
                && colObj.gameObject.GetComponent<Enemy>().isAlive)

                || ( colObj.gameObject.GetComponent<RagDollBodyPart>() != null 
                    && colObj.gameObject.GetComponent<RagDollBodyPart>().enemyObj.isAlive)

                || (colObj.gameObject.GetComponent<RagdollHead>() != null 
                    && colObj.gameObject.GetComponent<RagdollHead>().enemyObj.isAlive))
            {
                civilian.die();
            }
        }

        if(colObj.gameObject.tag == "Spikes")
        {
            civilian.die();
        }

        if(colObj.gameObject.tag == "Bullet")
        {
			civilian.die();

        }

        if(colObj.gameObject.tag == "BaloonShot")
		{
			civilian.attachBallon(colObj);
		}
    }

	

}

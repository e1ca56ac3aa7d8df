/*
 * Uses the same collision rules as the civilian body parts, with two extras for the head: a bullet
 * also switches off its DistanceJoint2D, and each touch of a ReflectingWall makes the head
 * heavier.
 */
using UnityEngine;

public class CivilianHead : MonoBehaviour {

    public Civilian civilian; //functioning as Parent


    void OnCollisionEnter2D(Collision2D colObj)
    {
        if (colObj.gameObject.tag == "enemy")
        {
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

        if (colObj.gameObject.tag == "Spikes")
        {
            civilian.die();
        }

        if (colObj.gameObject.tag == "Bullet")
        {
            civilian.die();
			// This runs after die, so the shot head is no longer held by its distance joint.
			transform.GetComponent<DistanceJoint2D>().enabled = false;
        }

        if(colObj.gameObject.tag == "ReflectingWall")
        {
            // The mass adds up on every contact, so three wall hits make the head 30 mass units
            // heavier.
            rigidbody2D.mass += 10;
        }

        if (colObj.gameObject.tag == "BaloonShot")
        {
            civilian.attachBallon(colObj);
        }
    }

}

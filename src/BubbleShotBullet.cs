/*
 * A projectile that traps what it hits inside the baloonShot bubble. On hitting an enemy-tagged
 * object with an Enemy component, it hides and disables itself and strips the enemy's rigidbody
 * and collider. It then places and grows the bubble at the enemy, parents the enemy into it and
 * centres it over one second. After that second it hands the enemy's ragdoll to the Ballon,
 * activates the ragdoll and starts the balloon rising. attachBaloon does the same for a plain
 * physics object, with no ragdoll step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BubbleShotBullet : MonoBehaviour
{

    public float speed;
    public GameObject baloonShot;
    public Transform parent;
    // Use this for initialization
    void Start()
    {

    }

    void OnCollisionEnter2D(Collision2D colObj)
    {
        // Both the "enemy" tag and an Enemy component are required; any other hit is ignored.
        if (colObj.gameObject.tag == "enemy")
        {
            
            if (colObj.gameObject.GetComponent<Enemy>() != null)
            {
                // The bullet object is not destroyed. Its collider, rigidbody and sprite are
                // turned off, so it neither collides nor shows.
                collider2D.enabled = false;
                DestroyObject(rigidbody2D);
                gameObject.GetComponent<SpriteRenderer>().enabled = false;
                DestroyObject(colObj.gameObject.rigidbody2D);
                colObj.gameObject.collider2D.enabled = false;
                baloonShot.collider2D.enabled = true;
                // The bubble is moved to the enemy's world position first. After parenting, the
                // enemy tweens to local (0, 0, 10) inside the bubble over 1 second.
                baloonShot.transform.position = colObj.gameObject.transform.position;
                iTween.ScaleTo(baloonShot, new Vector3(15, 15, 0),2);
                baloonShot.SetActive(true);
                colObj.transform.parent = baloonShot.transform;
                iTween.MoveTo(colObj.gameObject, iTween.Hash("position", new Vector3(0, 0, 10), "islocal", true, "time", 1, "easetype", iTween.EaseType.linear));
                StartCoroutine(activateBubbleAndRagDoll(colObj));
            }
        }


    }

    IEnumerator activateBubbleAndRagDoll(Collision2D colObj)
    {

        // The one-second wait matches the centring tween before the ragdoll and lift start.
        yield return new WaitForSeconds(1);

        colObj.gameObject.GetComponent<Enemy>().enablePhysics(false);
        // Ballon.ragdol is set before activateBaloon so the balloon has the ragdoll reference when
        // it starts rising.
        baloonShot.GetComponent<Ballon>().ragdol = colObj.gameObject.GetComponent<Enemy>().ragDol;
        colObj.gameObject.GetComponent<Enemy>().ActivateRagDoll();
        baloonShot.GetComponent<Ballon>().activateBaloon();

    }

    IEnumerator activateBubble()
    {
        yield return new WaitForSeconds(1);
        baloonShot.GetComponent<Ballon>().isActive = true;



    }

    /// <summary>
    /// Entry point for non-enemy objects. physicsObj must have a Rigidbody2D and a Collider2D, and
    /// the balloon is activated after 1 second.
    /// </summary>
    public void attachBaloon( GameObject physicsObj)
    {

        collider2D.enabled = false;
        DestroyObject(rigidbody2D);
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        DestroyObject(physicsObj.rigidbody2D);
        physicsObj.collider2D.enabled = false;
        baloonShot.collider2D.enabled = true;
        baloonShot.transform.position = physicsObj.transform.position;
        iTween.ScaleTo(baloonShot, new Vector3(15, 15, 0), 2);
        baloonShot.SetActive(true);
        physicsObj.transform.parent = baloonShot.transform;
        StartCoroutine(activateBubble());

    }

}

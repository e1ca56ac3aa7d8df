/*
 * Holds a captured object up in a balloon and releases it when the balloon is struck. While active
 * it pushes its rigidbody upward every frame, and from the start it ignores collisions with
 * enemy-tagged objects. When a Bullet or Spikes object hits it, it frees its first child according
 * to that child's component, then destroys the balloon's parent object. BubbleShotBullet fills in
 * ragdol and calls activateBaloon once the enemy is inside.
 */
using UnityEngine;

public class Ballon : MonoBehaviour
{

    public float force;
    public bool isActive;
    public GameObject ragDollParent;
    public GameObject box;
    public GameObject ragdol;

    void Start()
    {
        // Only enemies that exist when Start runs are covered; enemy-tagged objects spawned later
        // can still collide with the balloon.
        GameObject[] enemyObjects = GameObject.FindGameObjectsWithTag("enemy");
        foreach (var e in enemyObjects)
        {
            Physics2D.IgnoreCollision(collider2D, e.collider2D);
        }
    }

    void Update()
    {
        if (isActive)
        {
            // Force is added once per rendered frame along world up; the field force sets its
            // size.
            rigidbody2D.AddForce(Vector3.up * force);
        }
    }

    void OnCollisionEnter2D(Collision2D colObj)
    {
        if (colObj.gameObject.tag == "Bullet" || colObj.gameObject.tag == "Spikes")
        {
            if (transform.GetChild(0) != null)
            {
                // Child types are tested in the order Enemy, Civilian, PhysicsBody, and only the
                // first match is handled.
                if (transform.GetChild(0).gameObject.GetComponent<Enemy>() != null)
                {

                    
                    // The child is kept in a local because once its parent is cleared, GetChild(0)
                    // no longer returns it.
                    GameObject childObj = transform.GetChild(0).gameObject;
                    transform.GetChild(0).gameObject.GetComponent<Enemy>().enablePhysics(true);

                    transform.GetChild(0).gameObject.GetComponent<Enemy>().ActivateRagDoll();
                    transform.GetChild(0).parent = null;
                    // Removing the child's iTween stops any running tween from moving it after it
                    // is released.
                    Destroy(childObj.GetComponent<iTween>());
                    // This destroys the balloon's parent object, not just the balloon, so the
                    // balloon is expected to sit under a container.
                    Destroy(transform.parent.gameObject);
                    // This runs only when a TutorialHandler exists, tutorial 2 has not been played
                    // and the handler's level is 2. In that case it records the tutorial as played
                    // and hides the handler.
                    if ((GameObject.FindGameObjectWithTag("TutorialHandler") != null) && (!PreferenceManager.getHasTutorialPlayed(2)) && (GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level == 2))
                    {
                        PreferenceManager.setTutorialPlayed(2);
                        GameObject.FindGameObjectWithTag("TutorialHandler").SetActive(false);
                    }
                }
                else if (transform.GetChild(0).gameObject.GetComponent<Civilian>() != null)
                {
                    GameObject childObj = transform.GetChild(0).gameObject;
                    transform.GetChild(0).parent = null;
                    Destroy(childObj.GetComponent<iTween>());
                    // The civilian is reset to scale 0.035, gets its collider back and gets a new
                    // Rigidbody2D, so 2D physics takes over its motion.
                    childObj.transform.localScale = new Vector3(0.035f, 0.035f, 1);
                    childObj.collider2D.enabled = true;
                    childObj.AddComponent<Rigidbody2D>();
                    Destroy(transform.parent.gameObject);
                }
                else if (transform.GetChild(0).gameObject.GetComponent<PhysicsBody>() != null)
                {
                    transform.GetChild(0).gameObject.GetComponent<PhysicsBody>().activatePhysics();
                    transform.GetChild(0).parent = null;
                    Destroy(transform.parent.gameObject);
                }
            }
        }
    }

    public void activateBaloon()
    {
        isActive = true;
    }
}

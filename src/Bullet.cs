/*
 * A pooled bullet that is recycled rather than destroyed. resetBullet restores per-shot state from
 * Constant's current bullet type each time the bullet is reused. Each frame, Update turns the
 * sprite along its velocity, counts down lifetime for time-based bullets and records the last
 * position while not colliding. On collision it plays ricochet sound and particles for concrete
 * walls or other bullets, then dispatches by the other object's tag. Glass walls play a mirror or
 * box animation and recycle the bullet, and concrete walls count hits for hit-based bullets.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;

public class Bullet : MonoBehaviour
{
    /// <summary>
    /// This is the lifetime in seconds, used only when isTimeBased is set.
    /// </summary>
    private float bulletDisappearTime = 2.0f;

    GameObject particles;

    public Constant.BulletType BulletType;

    /// <summary>
    /// Counts hits since the last resetBullet and is compared with BulletProperties.MaxBulletHits.
    /// </summary>
    private int currentDestroyCount = 0;

    public BulletDTO BulletProperties;

    public Color BulletColor;

    [SerializeField]
    GameObject Thurster;

    public bool isHitBased = false;
    public bool isTimeBased = false;

    float timer = 0;
    bool isTimerOn = false;

    public float AngleOffset;
    public Constant.BulletColor bColor;

    PlayerControlScript PlayerScript;

    bool isButtonUp = true;

    Vector3 tempPos;

    /// <summary>
    /// True from collision enter to exit; while true, tempPos stops updating.
    /// </summary>
    bool isBulletColliding;

    AudioSource audio1, audio2, audio3;
    void Start()
    {
        // Start needs a Hero-tagged object whose child at index 1 has PlayerControlScript and a
        // Particles-tagged object. It also needs an object named BulletRicochet with three
        // children carrying AudioSources.
        PlayerScript = GameObject.FindGameObjectWithTag("Hero").gameObject.transform.GetChild(1).gameObject.GetComponent<PlayerControlScript>();
        particles = GameObject.FindGameObjectWithTag("Particles").gameObject;
        GameObject bulletRicochetObject = GameObject.Find("BulletRicochet");
        audio1 = bulletRicochetObject.transform.GetChild(0).audio;
        audio2 = bulletRicochetObject.transform.GetChild(1).audio;
        audio3 = bulletRicochetObject.transform.GetChild(2).audio;
    }

    /// <summary>
    /// Call this each time the bullet is reused. It restarts the lifetime timer and zeroes
    /// velocity, spin and rotation so the previous shot's motion is not carried over.
    /// </summary>
    public void resetBullet()
    {
        Constant.setBulletColor(gameObject, bColor);

        BulletProperties = Constant.getBulletProperties(Constant.CurrentBulletType);

        currentDestroyCount = 0;
        timer = 0;
        isTimerOn = true;
        isBulletColliding = false;
        
        gameObject.renderer.material.color = BulletColor;
        gameObject.rigidbody2D.velocity = Vector2.zero;
        gameObject.rigidbody2D.angularVelocity = 0;
        gameObject.transform.eulerAngles = Vector3.zero;


    }

    public bool isOutOfBound()
    {
        Vector3 position = gameObject.transform.position;

        // The bounds form a square of ±1000 world units on x and y; a value of exactly 1000 counts
        // as inside.
        if ((position.x < -1000) || (position.x > 1000) || (position.y > 1000) || (position.y < -1000))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Checks bounds once per frame, after rendering, and recycles the bullet once it leaves them.
    /// </summary>
    IEnumerator Timer()
    {
        while (true)
        {
            if (isOutOfBound())
            {
                this.Recycle();
            }
            yield return new WaitForEndOfFrame();
        }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        isBulletColliding = true;
        if (collision.gameObject.tag.Equals("ConcreteWall") || collision.gameObject.tag.Equals("Bullet"))
        {

            playSound();
            // Particles go to the first contact point, using the other object's local z.
            particles.transform.position = new Vector3(collision.contacts[0].point.x, collision.contacts[0].point.y, collision.transform.localPosition.z);
            particles.particleSystem.Play();
        }
        bulletCollisionFunctionality(collision);
    }
    void playSound()
    {

        // Range(0, 3) returns 0, 1 or 2: 0 plays audio1, 2 plays audio2 and 1 plays audio3.
        int randomValue = UnityEngine.Random.Range(0, 3);
        if (randomValue == 0)
            audio1.Play();
        else if (randomValue == 2)
            audio2.Play();
        else
            audio3.Play();

    }
    void OnCollisionExit2D(Collision2D collision)
    {
        isBulletColliding = false;

    }
    /// <summary>
    /// Only bullets that exist when this is called are ignored.
    /// </summary>
    public void ignoreCollision()
    {
        GameObject[] bullets = GameObject.FindGameObjectsWithTag("Bullet");
        foreach (GameObject b in bullets)
        {
            Physics2D.IgnoreCollision(gameObject.collider2D, b.collider2D);

        }
    }
    public void bulletCollisionFunctionality(Collision2D collisionObject)
    {
        // Hero and any unlisted tag cause no action here.
        switch (collisionObject.gameObject.tag)
        {
            case "GlassWall":
                glassWall(collisionObject);
                break;
            case "ConcreteWall":
                playHitSound(collisionObject);
                reflectingWall();
                break;
            case "WoodenMovePieces":
                playHitSound(collisionObject);
                woodenMovePieces();
                break;
            case "Button":
                buttonHit(collisionObject);
                break;
            case "ButtonWallDoor":
                doorHit();
                break;
            case "Barrel":
                barrelHit(collisionObject);
                break;

            case "Hero":

                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Only hit-based bullets count hits. With MaxBulletHits 3, the third call recycles the bullet.
    /// </summary>
    public void bulletHitStuff()
    {
        if (isHitBased)
        {
            currentDestroyCount++;
            if (currentDestroyCount >= BulletProperties.MaxBulletHits)
            {
                this.Recycle();
            }
        }
    }

    void Update()
    {

        // Once timer reaches 2 seconds the bullet is recycled, and isTimerOn stays false until
        // resetBullet turns it on again.
        if (isTimeBased && isTimerOn)
        {
            timer += Time.deltaTime;
            if (timer >= bulletDisappearTime)
            {
                this.Recycle();
                timer = 0.0f;
                isTimerOn = false;
            }
        }
        bulletRotation();
        if(!isBulletColliding)
            tempPos = transform.position;
    }
    void bulletRotation()
    {
        // The angle comes from velocity: (1, 1) gives 45 degrees, and a zero velocity gives 0.
        Vector3 dir = rigidbody2D.velocity;
        float rotation = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        transform.localRotation = Quaternion.Euler(0, 0, rotation);
    }
    void reflectingWall()
    {
        bulletHitStuff();

    }
    void concreteWall()
    {
        this.Recycle();
    }
    void glassWall(Collision2D collision)
    {
        // A GlassWall carries either a MirrorScript or a WoodenBoxScript, with the mirror checked
        // first. The bullet is recycled in either case.
        MirrorScript mirror = collision.gameObject.GetComponent<MirrorScript>();
        if (mirror)
        {
            mirror.playAnimation();
        }
        else
        {
            WoodenBoxScript wbox = collision.gameObject.GetComponent<WoodenBoxScript>();
            wbox.playAnimation();
        }
        this.Recycle();
    }
    void woodenMovePieces()
    {

    }
    void buttonHit(Collision2D collision)
    {
    }
    void doorHit()
    {

    }

    void barrelHit(Collision2D collision)
    {
    }

    public void onBarrelAnimComplete(tk2dSpriteAnimator pAnimator, tk2dSpriteAnimationClip mAnimClip)
    {
    }
    /// <summary>
    /// Plays the struck object's own AudioSource when it has one.
    /// </summary>
    public void playHitSound(Collision2D collisionObject)
    {
        if (collisionObject.gameObject.audio != null)
        {
            collisionObject.gameObject.audio.Play();
        }
    }
}

/*
 * Turns touch input into aiming for the player character: LateUpdate gives each new touch a role
 * (movement finger, UI button, or aim finger), and only the aim finger reaches the
 * OnTouchStart/Moved/End overrides. Moving that finger turns its screen point into a world point.
 * setTopRotation then picks a left or right pose, which stores the aim angle in leftAngle and
 * mirrors the gun holder, arm and walk object. Update then rotates the body toward leftAngle each
 * frame. gunType picks the gun sprite, the laser offset row in posArry and the component that Fire
 * uses. Other members check for level failure when no bullets remain, and loop an iTween pulse on
 * the refill button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerControlScript : TouchHandler
{
    public static bool isAimEnabled = true;
    private const float LVLFAIL_DELAY = 3f;  //The time delay between the last bullet explosion and the level fail panel
    private const float HUNTER_START_DELAY = 1f;
    public GameObject PlyerDirectionHandle;

    private GameObject FireGun;
    public Animator anim;

    GameplayScript GPScript;
    private int totalScore;

    [SerializeField]
    private GameObject bulletsRefillButton;

    public GameObject empWalk;
    private GameObject touchedGameObject;
    private HUDScript mHud;
    /// <summary>
    /// Quaternion.Lerp clamps its t to 1, so with this default (t = 10 * 0.2 = 2) Update snaps
    /// straight to leftAngle every frame; only values below 5 give a partial ease.
    /// </summary>
    public float rotationTimer = 10.0f;
    /// <summary>
    /// Target z angle in degrees that Update rotates toward; set from Atan2 in both pose methods
    /// and mirrored by flipObjectUsingZRotation.
    /// </summary>
    public float leftAngle = 0.0f;
    /// <summary>
    /// Written only by changePlayerAnglePlusRotate and read only by the changeAngle coroutine.
    /// </summary>
    public float rightAngle = 180.0f;
    /// <summary>
    /// Last value passed to flipObjectUsingZRotation; a repeat of the same value returns early
    /// without re-flipping.
    /// </summary>
    public bool LastFlipState = true;
    /// <summary>
    /// Set once by startHunterScale so the scale-up/scale-down loop is started only once; nothing
    /// shown resets it.
    /// </summary>
    public bool isbtnScaling = false;

    private bool isJoyStickSelected = false;

    public Constant.Guns gunType;

    public GameObject fireButton;
    private Touch touch;
    private Vector3 fireButtonStartPos;

    public tk2dSpriteAnimator blink;
    public GameObject Redlight;
    public GameObject armObj;

    /// <summary>
    /// Sign of the last aim side from setTopRotation; both Update branches rotate toward the same
    /// leftAngle.
    /// </summary>
    float direction = 0;
    /// <summary>
    /// Player flip x transform is 4.733295.. So flipping the player with the flip x is easy on x axis.
    /// But for the gunHolder, Flipping is calculated with the transform.y is 5.266703..
    /// </summary>
    public Vector3 GunFlipedTransform;
    public GameObject gunHolder;

    private bool isAimTouchStarted;
    /// <summary>
    /// -1 means no finger holds the role; at most one aim finger and one move finger are tracked at
    /// a time.
    /// </summary>
    private int fingerIdAim = -1;
    private int fingerIdMove = -1;

    /// <summary>
    /// Rows are indexed by (int)gunType and hold the laser's local x and y; with five rows the enum
    /// value must be 0 to 4, or the lookup throws IndexOutOfRangeException.
    /// </summary>
    public float[,] posArry = new float[,] { { 17.36476f, 6f }, { 17.36476f, 6f }, { 17.36476f, 6f }, { 17.36476f, 6f }, { 46f, 6f } };
    bool isFirstTime=true;
    /// <summary>
    /// setLaserePosition runs before anything else and needs Redlight assigned; the lookups below
    /// throw if no object carries the FireButton (when unassigned), MainCamera, GameRoot or HUD
    /// tag.
    /// </summary>
    void Start()
    {
        setLaserePosition();
        if (fireButton == null)
        {
            fireButton = GameObject.FindGameObjectWithTag("FireButton");
        }
        // Cached once so OnTouchEnd can slide the button back to its layout position after
        // OnTouchStart offsets it.
        fireButtonStartPos = fireButton.transform.localPosition;
        cam = GameObject.FindGameObjectWithTag("MainCamera").gameObject.GetComponent<Camera>();
        Input.multiTouchEnabled = true;
        GPScript = GameObject.FindGameObjectWithTag("GameRoot").gameObject.GetComponent<GameplayScript>();
        mHud = GameObject.FindGameObjectWithTag("HUD").gameObject.GetComponent<HUDScript>();
        mHud.updateHudText();
        // Setting Gun sprite based on user selection
        setGunSprite();
        Redlight.SetActive(false);
        // Keeps the holder's current x but uses y -4.733297 for the left-facing pose; the
        // right-facing pose uses y 5.266703 instead.
        GunFlipedTransform = new Vector3(gunHolder.transform.localPosition.x, -4.733297f, 0);
    }

    void LateUpdate()
    {
        if (Constants.canUserAim)
        {
            foreach (Touch touch in Input.touches)
            {
                // Stays true unless the touch began on the movement collider or a button, and a
                // true value makes the touch an aim candidate.
                bool isBlockedInput = true;
                if (touch.phase == TouchPhase.Began)
                {
                    touchedGameObject = GetTouchedGameObj(touch.position);
                    if (touchedGameObject != null)
                    {
                        // Only a free movement slot lets the collider claim a finger; a second
                        // finger on it while one is held falls through and can become the aim
                        // finger.
                        if (touchedGameObject.name.Equals("ColliderToBlockMovement") && fingerIdMove==-1)
                        {
                            isBlockedInput = false;
                            fingerIdMove = touch.fingerId;
                        }
                       else if (UtilMethods.checkTag(touchedGameObject, "Button") || UtilMethods.checkTag(touchedGameObject, "FireButton"))
                        {
                            isBlockedInput = false;
                        }
                    }
                    // Only the first qualifying finger becomes the aim finger; later ones are
                    // ignored until it lifts.
                    if (isBlockedInput && fingerIdAim==-1)
                    {
                        fingerIdAim = touch.fingerId;
                        OnTouchStart(touch.position, ScreenTouchType.TouchNormal);
                    }
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    if (touch.fingerId == fingerIdAim)
                    {
                        OnTouchMoved(touch.position, Vector3.back, 1.0f, ScreenTouchType.TouchNormal);
                    }
                }
                else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    // Both checks run, so one lifted finger frees whichever role it held.
                    if (touch.fingerId == fingerIdAim)
                    {
                        fingerIdAim = -1;
                        OnTouchEnd(touch.position, 1.0f, ScreenTouchType.TouchNormal);
                    }	
                    if(touch.fingerId==fingerIdMove)
                    {
                        fingerIdMove = -1;
                    }
                }
            }

        }
    }

    /// <summary>
    /// Finds the object tagged GunSprite and sets a sprite id for the current gun; a gun type
    /// without a case keeps the current sprite. The laser offset is then reapplied for the same
    /// gun.
    /// </summary>
    private void setGunSprite()
    {
        switch (gunType)
        {
            case Constant.Guns.KnifeGun:
                GameObject.FindGameObjectWithTag("GunSprite").GetComponent<tk2dSprite>().SetSprite(32);

                break;
            case Constant.Guns.Pistol:
                GameObject.FindGameObjectWithTag("GunSprite").GetComponent<tk2dSprite>().SetSprite(29);

                break;
            case Constant.Guns.Gernade:
                GameObject.FindGameObjectWithTag("GunSprite").GetComponent<tk2dSprite>().SetSprite(33);

                break;
            case Constant.Guns.BubbleGun:
                GameObject.FindGameObjectWithTag("GunSprite").GetComponent<tk2dSprite>().SetSprite(28);

                break;
            case Constant.Guns.ShotGun:
                GameObject.FindGameObjectWithTag("GunSprite").GetComponent<tk2dSprite>().SetSprite(31);

                break;

        }
        setLaserePosition();
    }

    /// <summary>
    /// Each call adds 750 and writes the total to both Constant.totalScore and GameplayData.Score
    /// before refreshing the HUD; three calls give 2250.
    /// </summary>
    public void onTankDestroyed(string objectName)
    {
        totalScore += 750;
        Constant.totalScore = Constant.GameplayData.Score = totalScore;
        mHud.updateHudText();
    }

    /// <summary>
    /// Keeps the current x and y Euler angles and moves only z toward leftAngle.
    /// </summary>
    void Update()
    {
        if (direction < 0)
        {
            transform.localRotation = Quaternion.Lerp(Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z), 
                Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, leftAngle), rotationTimer*0.2f);
        }
        else if (direction >= 0)
        {
            transform.localRotation = Quaternion.Lerp(Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z), 
                Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, leftAngle), rotationTimer * 0.2f);
        }
    }

    /// <summary>
    /// Slides the fire button 100 local units right over 0.1 s while the aim finger is down.
    /// </summary>
    protected override void OnTouchStart(Vector3 tapPosition, ScreenTouchType touchType)
    {
        if (Constant.isGamePaused)
        {
            return;
        }
        iTween.MoveTo(fireButton, iTween.Hash("x", fireButtonStartPos.x + 100, "islocal", true, "easetype", iTween.EaseType.linear, "time", 0.1f));
    }

    /// <summary>
    /// Picks a side by comparing the touch's world x with the gun holder's x; an exactly equal x
    /// changes nothing.
    /// </summary>
    protected override void OnTouchMoved(Vector3 tapPosition, Vector3 deltaMove, float duration, TouchHandler.ScreenTouchType touchType)
    {
        if (Constant.isGamePaused)
        {
            return;
        }
        float aimDirection = 0;
        Vector3 wp = Camera.main.ScreenToWorldPoint(tapPosition);

        if (gunHolder.transform.position.x > wp.x)
        {
            aimDirection = -1;
            setTopRotation(wp, gunHolder.transform.position, aimDirection);
        }
        else if (gunHolder.transform.position.x < wp.x)
        {
            aimDirection = 1;
            setTopRotation(wp, gunHolder.transform.position, aimDirection);
        }
    }

    /// <summary>
    /// The laser is hidden before the pause check, so it turns off even while paused. A release
    /// over a Button leaves the fire button offset.
    /// </summary>
    protected override void OnTouchEnd(Vector3 tapPosition, float duration, TouchHandler.ScreenTouchType touchType)
    {
        Redlight.SetActive(false);
        if (Constant.isGamePaused)
        {
            return;
        }

        touchedGameObject = GetTouchedGameObj(tapPosition);
        if (touchedGameObject != null)
        {
            if (UtilMethods.checkTag(touchedGameObject, "Button"))
            {
                return;
            }
        }

        iTween.MoveTo(fireButton, iTween.Hash("x", fireButtonStartPos.x, "islocal", true, "easetype", iTween.EaseType.linear, "time", 0.1f));
    }

    public void showRedLight()
    {
        Redlight.SetActive(true);
    }

    /// <summary>
    /// Zeroes the x and y rotation but keeps z. While the joystick is in use, a pose is only
    /// applied when the joystick direction matches the aim side, so aiming behind a moving player
    /// keeps the old pose.
    /// </summary>
    public void setTopRotation(Vector3 p2, Vector3 p1, float drirection)
    {

        if (Constants.canUserAim)
        {
            Redlight.SetActive(true);
            if (drirection > 0)
            {
                direction = drirection;
                transform.localRotation = Quaternion.Euler(0.0f, 0.0f, transform.eulerAngles.z);
                if (!Constant.userUsingJoyStick)
                {
                    changePlayerAngle(p2, p1);
                }
                else if ((Constant.userUsingJoyStick && Constant.userDirection.Equals(Constant.UserDirection.RIGHT)))
                {
                    changePlayerAngle(p2, p1);
                }
            }
            else if (drirection < 0)
            {
                direction = drirection;
                transform.localRotation = Quaternion.Euler(0.0f, 0.0f, transform.eulerAngles.z);
                if (!Constant.userUsingJoyStick)
                {
                    changePlayerAnglePlusRotate(p2, p1);
                }
                else if ((Constant.userUsingJoyStick && Constant.userDirection.Equals(Constant.UserDirection.LEFT)))
                {
                    changePlayerAnglePlusRotate(p2, p1);
                }
            }
            isFirstTime = false;
        }
    }

    /// <summary>
    /// Right-facing pose: angle is Atan2 in degrees, so a target at (+1, +1) from the holder gives
    /// 45. The holder gets y 5.266703, unit scale, and the laser z is 5.
    /// </summary>
    private void changePlayerAngle(Vector3 p2, Vector3 p1)
    {
        Redlight.transform.localPosition = new Vector3(posArry[ (int)gunType,0] ,posArry[(int)gunType , 1],5);
        float angle = Mathf.Atan2(p2.y - p1.y, p2.x - p1.x) * (180 / Mathf.PI);
        empWalk.transform.parent.localPosition = new Vector3(-17f, empWalk.transform.parent.localPosition.y, empWalk.transform.parent.localPosition.z);
        leftAngle = angle;
        gunHolder.transform.localPosition = new Vector3(GunFlipedTransform.x, 5.266703f, GunFlipedTransform.z);
        gunHolder.transform.localScale = new Vector3(1, 1, 1);
        armObj.transform.localRotation = Quaternion.Euler(0, 180, 275);
    }

    /// <summary>
    /// Tweens the local z rotation to the negated leftAngle over 0.05 s; the zero-second wait only
    /// makes it a coroutine.
    /// </summary>
    IEnumerator changeAngleClockWise()
    {
        iTween.RotateTo(gameObject, iTween.Hash("z", -leftAngle, "time", 0.05f, "easetype", iTween.EaseType.linear, "islocal", true));
        yield return new WaitForSeconds(0);
    }

    /// <summary>
    /// Left-facing pose: a target at (-1, +1) gives 135. The holder's y scale of -1 mirrors the gun
    /// vertically so it is not drawn upside down at that rotation, and the laser z becomes -2.
    /// </summary>
    private void changePlayerAnglePlusRotate(Vector3 p2, Vector3 p1)
    {
        Redlight.transform.localPosition = new Vector3(posArry[(int)gunType, 0], posArry[(int)gunType, 1], -2);
        float angle = Mathf.Atan2(p2.y - p1.y, p2.x - p1.x) * (180 / Mathf.PI);
        leftAngle = angle;
        rightAngle = angle;
        empWalk.transform.parent.localPosition = new Vector3(-13.91052f, empWalk.transform.parent.localPosition.y, empWalk.transform.parent.localPosition.z);
        gunHolder.transform.localPosition = GunFlipedTransform;
        gunHolder.transform.localScale = new Vector3(1, -1, 1);
        armObj.transform.localRotation = Quaternion.Euler(0, 180, 265);
    }

    /// <summary>
    /// Tweens the local z rotation to rightAngle over 0.05 s.
    /// </summary>
    IEnumerator changeAngle()
    {
        iTween.RotateTo(gameObject, iTween.Hash("z", rightAngle, "time", 0.05f, "easetype", iTween.EaseType.linear, "islocal", true));
        yield return new WaitForSeconds(0);
    }

    /// <summary>
    /// Applies the arm and walk offsets of the left-facing pose without touching the gun holder or
    /// leftAngle.
    /// </summary>
    public void ChangeRotationOnPlayerChange()
    {
        empWalk.transform.parent.localPosition = new Vector3(-13.91052f, empWalk.transform.parent.localPosition.y, empWalk.transform.parent.localPosition.z);
        armObj.transform.localRotation = Quaternion.Euler(0, 180, 265);
    }
    /// <summary>
    /// Applies the arm and walk offsets of the right-facing pose without touching the gun holder or
    /// leftAngle.
    /// </summary>
    public void ChangeRotationOnPlayerAngle()
    {
        armObj.transform.localRotation = Quaternion.Euler(0, 180, 275);
        empWalk.transform.parent.localPosition = new Vector3(-17f, empWalk.transform.parent.localPosition.y, empWalk.transform.parent.localPosition.z);
    }

    /// <summary>
    /// Sets the laser's x and y from the current gun's posArry row but keeps its z, which the pose
    /// methods set.
    /// </summary>
    public void setLaserePosition()
    {
        Redlight.transform.localPosition = new Vector3(posArry[(int)gunType, 0], posArry[(int)gunType, 1],Redlight.transform.localPosition.z);
    }

    /// <summary>
    /// Each gun fires only while its shot counter is below its maximum; otherwise the HUD shows the
    /// bullet refill panel. ShotGun fires through the GrenadeGun component and also plays a sound.
    /// </summary>
    void Fire()
    {
        switch (gunType)
        {
            case Constant.Guns.KnifeGun:
                if (GetComponent<KnifeGun>().maxShots > GetComponent<KnifeGun>().shotCounter)
                {
                    GetComponent<KnifeGun>().FireBullet();
                }
                else
                {
                    GameObject.Find("HUD").GetComponent<HUDScript>().ShowPanelforBulletRefill();
                }
                break;
            case Constant.Guns.Pistol:
                if (GetComponent<Pistol>().maxBullets > GetComponent<Pistol>().counterBullet)
                {
                    GetComponent<Pistol>().FireBullet();
                }
                else
                {
                    GameObject.Find("HUD").GetComponent<HUDScript>().ShowPanelforBulletRefill();
                }
                break;
            case Constant.Guns.BubbleGun:

                if (GetComponent<BaloonGun>().maxBullets > GetComponent<BaloonGun>().counterBullet)
                {
                    GetComponent<BaloonGun>().FireBullet();
                }
                else
                {
                    GameObject.Find("HUD").GetComponent<HUDScript>().ShowPanelforBulletRefill();
                }
                break;

            case Constant.Guns.ShotGun:

                if (GetComponent<GrenadeGun>().maxBullets > GetComponent<GrenadeGun>().counterBullet)
                {
                    GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
                    GetComponent<GrenadeGun>().FireBullet();
                }
                else
                {
                    GameObject.Find("HUD").GetComponent<HUDScript>().ShowPanelforBulletRefill();
                }
                break;
        }
        // The first fire attempt in tutorial level 1 advances the tutorial to step 2 and records
        // tutorial 1 as played, so this runs once.
        if (GameObject.FindGameObjectWithTag("TutorialHandler") != null)
        {
            if (!PreferenceManager.getHasTutorialPlayed(1))
            {
                if (GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level == 1)
                {
                    GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(2);
                    PreferenceManager.setTutorialPlayed(1);
                }
            }
        }
    }
    /// <summary>
    /// Returns at once when the level is complete. When no Bullet-tagged object remains but enemies
    /// do, it cancels any pending Invoke of itself, so the fail panel is shown once.
    /// </summary>
    public void checkLevelFail()
    {
        if (GPScript.isLevelComplete == true)
        {
            return;
        }
        GameObject[] bullets = GameObject.FindGameObjectsWithTag("Bullet");
        if (bullets.Length == 0)
        {
            print("no bullets");
            if (GPScript.getTotalEnemies()!=0)
            {
                this.CancelInvoke("checkLevelFail");
                mHud.showLevelFailPanel();
            }
        }
    }
    /// <summary>
    /// Checks every ordered pair, so n bullets make n*(n-1) IgnoreCollision calls, each pair twice;
    /// a bullet is never paired with itself.
    /// </summary>
    public void ignoreCollision(GameObject[] bullets)
    {
        foreach (GameObject bullet in bullets)
        {
            foreach (GameObject bl in bullets)
            {
                if (bullet.collider2D != bl.collider2D)
                    Physics2D.IgnoreCollision(bl.collider2D, bullet.collider2D);
            }
        }
    }

    public void onLevelFail()
    {
        if (GPScript.isLevelComplete == false)
        {
            Debug.Log("Level failed !!");
        }
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// An inactive sub-gun is skipped; an active one must carry a SubFireScript component.
    /// </summary>
    public void fireSubGun(GameObject gun)
    {
        if (gun.activeSelf)
        {
            gun.GetComponent<SubFireScript>().Fire();
        }
    }

    public void setSubGunRotation()
    {
    }

    public void setBulletsAndScore(int pBullets, int pScore)
    {
    }

    public void startHunterScale()
    {
        if (!isbtnScaling)
        {
            isbtnScaling = true;
            startScaleUp();
        }
    }


    /// <summary>
    /// Scales up to 1.2 unless bullets were refilled, in which case the target is 1, so the loop
    /// keeps running but shows no pulse. onScaleUpComplete then calls startScaleDown, which calls
    /// back here.
    /// </summary>
    public void startScaleUp()
    {
        Hashtable hash = new Hashtable();
        Vector3 scale = new Vector3(1.2f, 1.2f, 1.0f);
        if (Constant.isBulletsRefilled)
        {
            scale = new Vector3(1f, 1f, 1f);
        }
        hash.Add("scale", scale);
        hash.Add("time", 0.3f);
        hash.Add("oncompletetarget", gameObject);
        hash.Add("oncomplete", "onScaleUpComplete");
        hash.Add("islocal", true);
        iTween.ScaleTo(bulletsRefillButton, hash);
    }

    /// <summary>
    /// The null check stops the loop quietly if the refill button is gone.
    /// </summary>
    public void startScaleDown()
    {
        if (bulletsRefillButton != null)
        {
            Hashtable hash = new Hashtable();
            Vector3 scale = new Vector3(1f, 1f, 1.0f);
            hash.Add("scale", scale);
            hash.Add("time", 0.2f);
            hash.Add("oncompletetarget", gameObject);
            hash.Add("oncomplete", "onScaleDownComplete");
            hash.Add("islocal", true);
            iTween.ScaleTo(bulletsRefillButton, hash);
        }
    }

    void onScaleUpComplete()
    {
        startScaleDown();
    }

    void onScaleDownComplete()
    {
        startScaleUp();
    }

    /// <summary>
    /// Mirrors the z angle across the vertical axis (180 - z, mod 360) only when the quadrant and
    /// flag call for it: 30 with false gives 150, 120 with true gives 60, 200 with true gives 340,
    /// 300 with false gives 240. Other combinations keep the angle, but the gun holder pose still
    /// changes.
    /// </summary>
    private void flipObjectUsingZRotation(bool playerFlip)
    {
        if (LastFlipState == playerFlip)
            return;
        LastFlipState = playerFlip;
        float mod = transform.localRotation.eulerAngles.z % 360;
        float flippedAngle = transform.localRotation.eulerAngles.z;
        if (mod >= 0 && mod <= 90 && !playerFlip)
        {
            flippedAngle = 180 - mod;
        }
        else if (mod > 90 && mod <= 180f && playerFlip)
        {
            flippedAngle = 90 - (mod - 90);
        }
        else if (mod > 180 && mod <= 270f && playerFlip)
        {
            flippedAngle = (270) + (270 - mod);
        }
        else if (mod > 270 && mod < 360f && !playerFlip)
        {
            flippedAngle = (270) - (mod - 270);
        }
        leftAngle = flippedAngle;
        if (!playerFlip)
        {
            gunHolder.transform.localPosition = GunFlipedTransform;
            gunHolder.transform.localScale = new Vector3(1, -1, 1);
        }
        else
        {
            gunHolder.transform.localPosition = new Vector3(GunFlipedTransform.x, 5.266703f, GunFlipedTransform.z);
            gunHolder.transform.localScale = new Vector3(1, 1, 1);
        }
    }
}

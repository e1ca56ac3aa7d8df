/*
 * Runs a lift that carries a boss enemy and then sends the boss walking. Start shows the enemy's
 * "dummy" child and hides "Global_CTRL", then tweens each object in gameObjsToMov if playType is
 * OnStart. The tween values are fractions of the screen's world size. Each finished tween calls
 * OnAnimComplete, which stores the moved object in gameObjToMov. animRoutine then detaches that
 * object's "Lift" child and swaps colliders. If this object's Enemy is alive, it restores
 * Global_CTRL and tweens this object sideways, and levelFail on arrival shows the HUD's fail
 * panel.
 */
using System.Collections;
using UnityEngine;

public class BossLiftAnimController : MonoBehaviour
{
    public enum PlayType
    {
        OnStart = 0,
        Custom = 1
    }

    public enum ConsiderX
    {
        Yes = 0,
        No = 1
    }

    public enum ConsiderY
    {
        Yes = 0,
        No = 1
    }

    public enum ConsiderZ
    {
        Yes = 0,
        No = 1
    }

    public enum AnimationType
    {
        MoveTo = 0,
        MoveBy = 1,
        ScaleTo = 2,
        None = 3,
    }


    public AnimationType animType = AnimationType.None;
    public Vector3 movVector;
    public float timeToMove;
    public float delay;
    public ConsiderX considerX = ConsiderX.No;
    public ConsiderY considerY = ConsiderY.No;
    public ConsiderZ considerZ = ConsiderZ.No;
    public iTween.EaseType easeType;
    public GameObject[] gameObjsToMov;
    private GameObject gameObjToMov;
    public GameObject enemy;
    public Animator anim;
    public Constant.EnemyDirection direction;
    bool isdoorOpen ;
    public GameObject ButtonAndDoor;
    public PlayType playType;
    float screenWidth;
    float screenHeight;
    public float movingOffset=400;
    public float time=4;
    // Use this for initialization
    void Start()
    {
        
        screenWidth = ScreenResolutionHandler.screenWorldWidth;
        screenHeight = ScreenResolutionHandler.screenWorldHeight;

        // With an empty array, the controller animates its own object.
        if (gameObjsToMov.Length <= 0)
        {
            gameObjsToMov = new GameObject[1];
            gameObjsToMov[0] = gameObject;
        }
       
        StartCoroutine(moveObjects());
    }

    IEnumerator moveObjects()
    {

        enemy.transform.FindChild("dummy").gameObject.SetActive(true);
        enemy.transform.FindChild("Global_CTRL").gameObject.SetActive(false);
        // The wait defers the tween start by a frame, so it begins after the dummy/Global_CTRL
        // swap.
        yield return new WaitForSeconds(0);
        if (playType == PlayType.OnStart)
        {
            StartMoveAnimation();
        }
    }
    /// <summary>
    /// For PlayType.Custom nothing in this class calls this method, so it has to be invoked from
    /// outside.
    /// </summary>
    public void StartMoveAnimation()
    {

        screenWidth = ScreenResolutionHandler.screenWorldWidth;
        screenHeight = ScreenResolutionHandler.screenWorldHeight;
        if (gameObjsToMov.Length <= 0)
        {
            gameObjsToMov = new GameObject[1];
            gameObjsToMov[0] = gameObject;
        }
        Hashtable data = new Hashtable();
        // Only axes marked Yes are tweened. Example: movVector.x 0.5 and screenWidth 20 give x =
        // 10. Note that z is scaled by height, not width.
        if (considerX == ConsiderX.Yes)
        {
            data.Add("x", screenWidth * movVector.x);
        }
        if (considerY == ConsiderY.Yes)
        {
            data.Add("y", screenHeight * movVector.y);
        }
        if (considerZ == ConsiderZ.Yes)
        {
            data.Add("z", screenHeight * movVector.z);
        }
        data.Add("time", timeToMove);
        data.Add("delay", delay);
        data.Add("oncomplete", "OnAnimComplete");
        data.Add("oncompletetarget", gameObject);
        data.Add("easetype", easeType);
        for (int i = 0; i < gameObjsToMov.Length; i++)
        {
            gameObjToMov = gameObjsToMov[i];
            // Each object's completion hands that object back to OnAnimComplete.
            data["oncompleteparams"] = gameObjToMov;
            // With None or any other value no tween starts, so OnAnimComplete never runs for that
            // object.
            switch (animType)
            {
                case AnimationType.MoveTo:
                    iTween.MoveTo(gameObjToMov, data);
                    break;
                case AnimationType.MoveBy:
                    iTween.MoveBy(gameObjToMov, data);
                    break;
                case AnimationType.ScaleTo:
                    iTween.ScaleTo(gameObjToMov, data);
                    break;
               default:
                    break;
            }
        }
    }
    
    /// <summary>
    /// iTween calls this on this object (oncompletetarget), passing the object whose tween
    /// finished.
    /// </summary>
    void OnAnimComplete(GameObject movedObj)
    {
        gameObjToMov = movedObj;
        StartCoroutine(animRoutine());

    }
    IEnumerator animRoutine()
    {
        // The moved object needs a "Lift" child with a BoxCollider2D and its own BoxCollider2D.
        // The lift collider is switched off and the lift unparented, while the object's collider
        // is switched on.
        gameObjToMov.transform.FindChild("Lift").GetComponent<BoxCollider2D>().enabled = false;
        gameObjToMov.transform.FindChild("Lift").parent = null;
        gameObjToMov.transform.GetComponent<BoxCollider2D>().enabled = true;
        // isAlive is checked here and again after the 0.5 s wait, so an enemy killed during the
        // wait does not start walking. The Enemy component must be on this same object.
        if (GetComponent<Enemy>().isAlive)
        {
            yield return new WaitForSeconds(0.5f);
            enemy.transform.FindChild("dummy").gameObject.SetActive(false);
            enemy.transform.FindChild("Global_CTRL").gameObject.SetActive(true);
            if (GetComponent<Enemy>().isAlive) {
                // The object moves local x by movingOffset over time seconds, 400 over 4 s by
                // default, and levelFail runs when the tween ends.
                iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.localPosition.x + movingOffset, "time", time, "easetype", iTween.EaseType.linear, "oncomplete", "levelFail", "looptype", iTween.LoopType.none, "islocal", true));
            }
            // After time seconds the dummy is shown again and Global_CTRL hidden, whether or not
            // the walk tween started.
            yield return new WaitForSeconds(time);
            enemy.transform.FindChild("dummy").gameObject.SetActive(true);
            enemy.transform.FindChild("Global_CTRL").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The HUD is reached through the GameplayScript on the GameRoot-tagged object.
    /// </summary>
    public void levelFail()
    {
        GameObject.FindGameObjectWithTag("GameRoot").GetComponent<GameplayScript>().hud.showLevelFailPanel();
    }
	public void flip(){
	}
  
}

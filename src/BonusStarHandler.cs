/*
 * A bonus pickup that heals the player. On start it looks up a repair amount from the bonus
 * power-up upgrade level. It then runs a chain of three local tweens: up 50, down 20, then down
 * 1200 before destroying itself, with each stage's oncomplete naming the next method. When a
 * Player collider enters, it plays audio, hides its star, heals the player and destroys itself
 * after powerUpTime.
 */
using System.Collections;
using UnityEngine;

public class BonusStarHandler : MonoBehaviour
{
    public float powerUpTime = 3.0f;
    float xMovement;
    int healthValue;

    void Start()
    {
        healthValue = CarUpgradesConstants.PickUpRepairHealth[PreferenceManager.getPowerUpsUpgradeLevel(Constant.PowerUpType.BONUS)];
        StartCoroutine(movePowerUp());
    }

    IEnumerator movePowerUp()
    {
        // The integer overload of Range returns -30 to 29. The same value is added in every stage,
        // so a roll of 12 shifts x by 36 in total.
        xMovement = UnityEngine.Random.Range(-30, 30);
        iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.localPosition.x + xMovement, "y", gameObject.transform.localPosition.y + 50, "time", 0.2f, "easetype", iTween.EaseType.linear, "oncomplete", "MoveForward", "islocal", true));
        yield return new WaitForSeconds(0.01f);
    }
    void MoveForward()
    {
        // The finished tween's component is removed before the next tween is started on the same
        // object.
        DestroyObject(gameObject.GetComponent<iTween>());
        iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.localPosition.x + xMovement, "y", gameObject.transform.localPosition.y - 20, "time", 0.2f, "easetype", iTween.EaseType.linear, "oncomplete", "MoveDown", "islocal", true));
        
    }

    void MoveDown()
    {
        DestroyObject(gameObject.GetComponent<iTween>());
        iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.localPosition.x + xMovement, "y", gameObject.transform.localPosition.y - 1200, "time", 1.0f, "easetype", iTween.EaseType.linear, "oncomplete", "RemoveIT", "looptype", iTween.LoopType.none, "islocal", true));
        
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// This is the 3D trigger callback, so it only fires for 3D colliders.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag.Equals("Player"))
        {
            //Play the powerup music here
            transform.GetComponent<AudioSource>().audio.Play();
            transform.FindChild("star").gameObject.SetActive(false);
            collider.gameObject.transform.GetComponent<GamePlayer>().updatePlayerHealthFromPowerUp(healthValue);
            // After pickup the object stays for powerUpTime seconds (3 by default) with the star
            // hidden. If the falling tween finishes sooner, RemoveIT destroys it first.
            StartCoroutine(disablePowerUp());
        }
    }

    IEnumerator disablePowerUp()
    {
        yield return new WaitForSeconds(powerUpTime);
        DestroyObject(gameObject.GetComponent<iTween>());
        DestroyObject(gameObject);
    }
    
    void RemoveIT()
    {
        DestroyObject(gameObject);
    }

    
}

/*
 * Animates a dropped coin and credits it when the player touches it. Start caches the HUD found by
 * the "Hud" tag. With no magnet active, the coin runs a three-stage iTween chain (rise 50, dip 20,
 * fall 800) linked by oncomplete callbacks and ending in RemoveIT. With Constant.isUsingMagnet
 * set, it tweens straight to the Player instead. A Player trigger adds one coin to both coin
 * counters, refreshes the HUD and plays the pickup sound before hiding the coin.
 */
using UnityEngine;
using System.Collections;

public class ConsCollisionHandler : MonoBehaviour
{

    private GameObject player;
    private HUD hud;

    float xMovement;

    // Use this for initialization
    void Start()
    {
        hud = GameObject.FindGameObjectWithTag("Hud").GetComponent<HUD>();
        StartCoroutine(coinsAnimation());

    }

    IEnumerator coinsAnimation()
    {
        // The int overload of Random.Range excludes its maximum, so the offset is a whole number
        // from -30 to 29. Each stage adds the offset again, so an offset of 12 moves the coin 36
        // units sideways over the whole chain.
        xMovement = Random.Range(-30, 30);
        if (!Constant.isUsingMagnet)
        {
            // iTween calls oncomplete methods by name on this object, so renaming MoveForward,
            // MoveDown or RemoveIT silently breaks the chain.
            iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.localPosition.x + xMovement, "y", gameObject.transform.localPosition.y + 50, "time", .2f, "easetype", iTween.EaseType.linear,
                                                        "oncomplete", "MoveForward",
                                                         "islocal", true));
            yield return new WaitForSeconds(.01f);
        }
        else
        {
            player = GameObject.FindGameObjectWithTag("Player");
            moveToPlayer(player);
        }
    }
    void MoveForward()
    {

        iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.localPosition.x + xMovement, "y", gameObject.transform.localPosition.y - 20, "time", .2f, "easetype", iTween.EaseType.linear,
                                                    "oncomplete", "MoveDown",
                                                     "islocal", true));

    }

    void MoveDown()
    {
        iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.localPosition.x + xMovement, "y", gameObject.transform.localPosition.y - 800, "time", 1f, "easetype", iTween.EaseType.linear,
                                                "oncomplete", "RemoveIT", "looptype", iTween.LoopType.none,
                                                 "islocal", true));
    }

    public void moveToPlayer(GameObject player)
    {
        // The target is read once here, so if the player moves during the half-second tween, the
        // coin ends where the player was.
        iTween.MoveTo(gameObject, iTween.Hash("x", player.transform.position.x, "y", player.transform.position.y, "time", .5f, "easetype", iTween.EaseType.linear,
                                            "oncomplete", "RemoveIT", "looptype", iTween.LoopType.none,
                                             "islocal", true));
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag.Equals("Player"))
        {

            Constant.playerCoins++;
            PreferenceManager.addGameCoins(1);
            hud.UpdateGoldCoins();
            StartCoroutine(playSound());

        }
    }

    IEnumerator playSound()
    {
        transform.GetComponent<AudioSource>().audio.Play();
        yield return new WaitForSeconds(.1f);
        gameObject.SetActive(false);
        Object.Destroy(gameObject.GetComponent<iTween>());

    }


    void RemoveIT()
    {
        Destroy(gameObject.GetComponent<iTween>());
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }
}

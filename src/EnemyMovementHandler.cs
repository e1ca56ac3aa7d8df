/*
 * When a collider tagged "enemy" enters this trigger, that enemy is tweened 400 units down in its
 * local space over 0.2 seconds; every other collider is ignored.
 */
using UnityEngine;

public class EnemyMovementHandler : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag.Equals("enemy"))
        {
            iTween.MoveTo(collider.gameObject, iTween.Hash("y", collider.gameObject.transform.localPosition.y - 400, "time", .2f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none,
                                            "islocal", true));
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}

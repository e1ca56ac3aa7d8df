/*
 * Holds an animator, an enemy and a wait time. handleAnimation disables the animator for
 * timetoWait seconds, three by default, and then enables it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossAnimationHandler : MonoBehaviour
{

    public Animator t1;
    public GameObject enemy;
    public float timetoWait=3;
    // Use this for initialization
    void Start()
    {


    }

    IEnumerator handleAnimation()
    {
        t1.enabled = false;
        yield return new WaitForSeconds(timetoWait);
        t1.enabled = true;



    }
    IEnumerator animRoutine()
    {
        yield return new WaitForSeconds(3);
    }
}

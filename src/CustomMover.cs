/*
 * Scrolls this object down by speed units per second on each unpaused physics step, and moves it
 * 800 units up once it drops below y = -800, so y = -805 becomes -5. StartParallax sets
 * isStarterAnim for 0.2 seconds and then sets isGameStart.
 */
using UnityEngine;
using System.Collections;

public class CustomMover : MonoBehaviour
{
    public float speed = 200;
    private bool isGameStart, isStarterAnim;



    void FixedUpdate()
    {
        if (!Constant.isGamePaused)
        {

            transform.Translate(Vector3.down * Time.deltaTime * speed);
            if (transform.position.y < -800)

                transform.position = new Vector3(transform.position.x, transform.position.y + 800, transform.position.z);
        }
    }

    public void StartParallax()
    {
        StartCoroutine(starterTime());
    }

    IEnumerator starterTime()
    {
        isStarterAnim = true;
        yield return new WaitForSeconds(.2f);

        isStarterAnim = false;
        isGameStart = true;

    }

}

/*
 * Handles bullets hitting an enemy and the enemy's death. When a "Bullet"-tagged trigger enters,
 * the bullet is destroyed, damage is subtracted from the health in EnemyBO, a hit sound plays and
 * the health-bar child is rescaled. At zero health or below, the collider is turned off, cash is
 * added to the on-screen total, a blast-and-fade plays before the parent is removed, and the
 * global kill count is advanced and checked against the spawner's level total. On each enable, the
 * collider is switched off for one second.
 */
using System.Collections;
using UnityEngine;

public class EnemyCollisionScript : MonoBehaviour
{
    /// <summary>
    /// Step counter for blinkFish. It goes 0, 1, 2 and is then reset to 0.
    /// </summary>
    private float Count;

    public EnemyCollisionScript()
    {
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Turns the collider off for the given number of seconds, then back on. OnEnable uses this for
    /// a one-second pause in hit detection.
    /// </summary>
    public IEnumerator DisableColliderForTime(float time)
    {
        gameObject.collider2D.enabled = false;
        yield return new WaitForSeconds(time);
        gameObject.collider2D.enabled = true;
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag.Equals("Bullet"))
        {
            Destroy(collider.gameObject);
        }

        if (collider.gameObject.tag.Equals("Bullet"))
        {
            var damage = 0;
            var currentHealth = gameObject.GetComponent<EnemyBO>().getEnemyCurrentHealth();
            damage = getGunDamage();

            if (!gameObject.transform.audio.isPlaying)
            {
                gameObject.transform.audio.Play();
            }

            // Health is read back after the write, so both checks below see the stored value.
            gameObject.GetComponent<EnemyBO>().setEnemyCurrentHealth(currentHealth - damage);

            currentHealth = gameObject.GetComponent<EnemyBO>().getEnemyCurrentHealth();

            // At exactly zero both branches run, so the bar is scaled to 0 and the death logic
            // runs.
            if (currentHealth >= 0)
            {
               decreaseHealth();
            }

            if (currentHealth <= 0)
            {
                gameObject.transform.collider2D.enabled = false;


                // for score add
                var totalCash = getCashGained(gameObject.transform.parent.gameObject);
                int shownCash = 0;
                // If the label text is not an integer, shownCash stays 0 and only the new cash is
                // shown.
                int.TryParse(GameObject.Find("cashEarnedValue").gameObject.GetComponent<TextMesh>().text, out shownCash);
                totalCash = totalCash + shownCash;
                GameObject.Find("cashEarnedValue").gameObject.GetComponent<TextMesh>().text = totalCash.ToString();

                showDeathAnim();
                
                Constant.totalKilledEnemiesCount++;

                GameObject.FindGameObjectWithTag("GameRoot").GetComponent<GameplayScript>().hud.setZombieCount();
                // This is an equality test, so the level-complete panel opens only on the kill
                // that makes the count match the spawner total.
                if (Constant.totalKilledEnemiesCount == GameObject.Find("EnemySpawner").gameObject.GetComponent<EnemySpawnerScriptCSS>().totalEnemyInLevel)
                {
                    GameObject.FindGameObjectWithTag("GameRoot").GetComponent<GameplayScript>().hud.showLevelCompletePanel();
                }
            }
        }
    }

    private void showDeathAnim()
    {
        gameObject.transform.FindChild("cuurentHealthBar").transform.localScale = new Vector3(0, 1f, 1f);

        if (gameObject.transform.FindChild("arrow") != null)
        {
            gameObject.transform.FindChild("arrow").gameObject.SetActive(false);
        }
        StartCoroutine(FadeOutSprited());
    }

    /// <summary>
    /// Shows the blast child. After 0.1 s the sprite alpha is set to 0, and after another 0.2 s the
    /// parent object is destroyed.
    /// </summary>
    private IEnumerator FadeOutSprited()
    {
        gameObject.transform.FindChild("blast").gameObject.SetActive(true);
        
        yield return new WaitForSeconds(0.1f);
        var color = gameObject.transform.GetComponent<tk2dSprite>().color;
        color.a = 0;
        gameObject.transform.GetComponent<tk2dSprite>().color = color;
        yield return new WaitForSeconds(0.2f);
        Destroy(gameObject.transform.parent.gameObject);
    }

    public virtual void setEnemyStats()
    {
    }

    public void enemyDown()
    {
    }

    private void OnEnable()
    {
        StartCoroutine(DisableColliderForTime(1));
    }

    public void decreaseHealth()
    {
        var currentHealth = gameObject.GetComponent<EnemyBO>().getEnemyCurrentHealth();
        var maxHealth = gameObject.GetComponent<EnemyBO>().getEnemyMaxHealth();
        // The float casts avoid integer division. For example, 30 of 60 health gives a bar scale
        // of 0.5, not 0.
        var scalex = (float)currentHealth/(float) maxHealth;
        gameObject.transform.FindChild("cuurentHealthBar").transform.localScale = new Vector3(scalex, 1f, 1f);
    }

    private void animateFishOnHit()
    {
        StartCoroutine(blinkFish(gameObject));
    }

    private void animateText(int currentH, int damageInHealth)
    {
    }

    public int getCashGained(GameObject obj)
    {
        return 0;
    }

    public int getGunDamage()
    {
        var currentHealth = gameObject.GetComponent<EnemyBO>().getEnemyCurrentHealth();
        return 0;
    }

    private IEnumerator blinkFish(GameObject tileSprite)
    {
        // When Count is 0 the sprite turns red and when it is 1 it turns white. The loop ends at
        // 2, about 0.2 s later.
        while (Count != 2)
        {
            if (tileSprite != null)
            {
                tileSprite.GetComponent<tk2dSprite>().color = Count % 2 == 0 ? Color.red : Color.white;
            }
            Count++;
            yield return new WaitForSeconds(.1f);
        }

        Count = 0;
    }
}

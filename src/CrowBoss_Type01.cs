/*
 * Drives the first crow boss from animation events and a health-based pattern number. The boss
 * only animates while the spawner's bossType names it; otherwise it is frozen and parked at (0, 0,
 * 20). Animation events call SetHealth, StartAttack and StopShooting. StartAttack retags the boss
 * so that bullets hurt it and starts a volley loop. Each frame AttackPatterns maps current health
 * to a pattern and bullet speed, which feed the animator and the bullets. ResetState restores
 * music, spawner fields, health and the entry animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CrowBoss_Type01 : EnemyController
{
    //Unity Inspector Variables
    [Header("CrowBoss Type01 Variables")]
    public EnemySpawner enemySpawnScript;

    public GameObject[] gunPointArray;
    public GameObject healthHolder;

    public Slider healthSlider;

    public int attackPattern = 1;
    public int bulletSpeed = 10;

    [SerializeField] GameObject[] bulletTypeArray;

    public override void Start()
    {
        base.Start();

        // While tagged BulletSetFalse, BulletController deactivates player bullets that hit the
        // boss without dealing damage, so the boss can't be hurt during its entry.
        gameObject.tag = "BulletSetFalse";
        enemySpawnScript = sV.scriptHolder.GetComponent<EnemySpawner>();
    }

    //Virtual
    public virtual void Update()
    {
        // The string compare runs every frame; any other boss type keeps this one paused and
        // parked.
        if (enemySpawnScript.bossType == "CrowBoss_Type01")
        {
            sV.anim.speed = 1;
            sV.anim.applyRootMotion = false;
        }
        else
        {
            sV.anim.speed = 0;
            sV.anim.applyRootMotion = true;
            transform.position = new Vector3(0, 0, 20);
        }
        AttackPatterns();
        // The animator reads this integer to choose the state for the current pattern.
        sV.anim.SetInteger("Pattern", attackPattern);
    }

    public virtual void StartAttack()
    {
        // From now on player bullets hit the EnemyBoss branch and deal 10 damage each.
        gameObject.tag = "EnemyBoss";
        StartCoroutine(ShootFireball());
    }

    //Called in animation state
    public virtual void SetHealth()
    {
        // The chained assignment sets maxValue first, so the slider does not clamp value to an
        // older, smaller maximum.
        healthSlider.value = healthSlider.maxValue = sV.maxHealth;
        healthHolder.SetActive(true);
    }

    //Called when part of animation state
    public virtual void StopShooting()
    {
        StopAllCoroutines();
    }

    //Set attack patterns
    public virtual void AttackPatterns()
    {
        // Example: health 1800 gives pattern 2 and leaves bulletSpeed at its last value, 10 if it
        // came from the first band.
        if (sV.currentHealth > 2000)
        {
            attackPattern = 1;
            bulletSpeed = 10;
        }

        else if (sV.currentHealth > 1500)
        {
            attackPattern = 2;
        }

        else if (sV.currentHealth > 1000)
        {
            attackPattern = 3;
            bulletSpeed = 15;
        }

        else if (sV.currentHealth > 0)
        {
            attackPattern = 4;
            bulletSpeed = 17;
        }

        else
        {
            // Pattern 5 covers zero or less health and changes no speed.
            attackPattern = 5;
        }
    }

    //Override
    public override void OnTriggerEnter(Collider other)
    {
        // Contact hurts the player but, unlike a cat, the boss stays active.
        if (other.tag == "Player" && !sV.isDead)
        {
            other.GetComponent<PlayerController>().TakeHealth(1);
        }
    }

    //Override
    public override void TakeHealth(int Damage)
    {
        // Health is reduced and the slider mirrors it: 2005 minus 10 shows 1995, and the next
        // Update moves to pattern 2.
        healthSlider.value = sV.currentHealth -= Damage;

        if (sV.currentHealth <= 0)
        {
            sV.isDead = true;
            // Dying only stops the volley loop here; the rest of the exit is left to other
            // callers.
            StopAllCoroutines();
        }
    }

    //Virtual
    public virtual void ResetState()
    {
        healthHolder.SetActive(false);

        // Switches to musicArray index 1, so that array needs at least two clips.
        AudioManager.controller.ChangeMusic(1);

        enemySpawnScript.bossType = null;
        enemySpawnScript.bossSpawned = false;
        enemySpawnScript.currentlySpawned = 0;
        enemySpawnScript.calledForBoss = false;
        sV.currentHealth = sV.maxHealth;
        StopAllCoroutines();
        SpawnPickup();

        sV.anim.speed = 0;
        sV.anim.applyRootMotion = true;
        // The entry state is replayed from the start with the animator frozen, ready for the next
        // spawn.
        sV.anim.Play("CrowBoss_Entry");
        transform.position = new Vector3(0, 0, 20);
    }

    //Override
    public override void SpawnPickup()
    {
        //Only one pickup to spawn then end
        if (Random.value * 100 < pickupList[0].chanceToSpawn && DataSaving.controller.gameData.playerTypeUnobtainedID.Count != 0
            && !pickupList[0].pickupObject.activeInHierarchy)
        {
            pickupList[0].pickupObject.transform.position = transform.position;
            pickupList[0].pickupObject.SetActive(true);
        }
    }

    public override IEnumerator ShootFireball()
    {
        //Use the amount of bullets in bulletAmount, every time add 1
        for (int i = 0; i < sV.bulletAmount; i++)
        {
            //For every gun point
            for (int j = 0; j < gunPointArray.Length; j++)
            {
                //Change the pool to another type in the array
                sV.objectPooling.objectToMake = bulletTypeArray[Random.Range(0, bulletTypeArray.Length)];
                //Instantiate a bullet
                GameObject fireball = sV.objectPooling.GetPoolObject();
                //Spawn bullet if isn't null
                if (fireball != null)
                {
                    //Set as gun point
                    fireball.transform.position = gunPointArray[j].transform.position;
                    // Each gun point fires at a random yaw of 160 to 199 degrees, facing back
                    // along -Z.
                    fireball.transform.rotation = Quaternion.Euler(0, Random.Range(160, 200), 0);

                    fireball.GetComponent<BulletController>().moveSpeed = bulletSpeed;
                    fireball.SetActive(true);

                    //Different pattern
                    if (attackPattern == 2 || attackPattern == 4)
                    {
                        // Patterns 2 and 4 give the bullet a second random yaw after it is active.
                        fireball.transform.rotation = Quaternion.Euler(0, Random.Range(160, 200), 0);
                    }
                }
            }

            // One iteration fires one bullet per gun point, then waits bulletDelay.
            yield return new WaitForSeconds(sV.bulletDelay);
        }

        yield return new WaitForSeconds(sV.bulletDelay);

        // After bulletAmount iterations and one more delay, a fresh loop starts.
        StartCoroutine(ShootFireball());
    }

    public IEnumerator DisplayScore()
    {
        //Now we play the score display
        sV.scoreScript.DisplayScore(sV.scoreAmount);
        sV.scoreDisplayText.text = sV.scoreAmount.ToString();

        sV.scoreDisplayText.enabled = true;
        sV.TM_scoreDisplayAnim.enabled = true;

        // The score text stays visible for 1.2 seconds before it is hidden again.
        yield return new WaitForSeconds(1.2f);

        sV.scoreDisplayText.enabled = false;
        sV.TM_scoreDisplayAnim.enabled = false;
    }
}

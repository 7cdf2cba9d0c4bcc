/*
 * Runs a second crow boss that reuses the first one's setup, damage and pickup code. It swaps in
 * its own name gate, entry animation and health bands, and these bands also set bulletDelay in sV.
 * StartAttack reads the current pattern once and starts one of two looping coroutines. The loop
 * runs until a StopAllCoroutines call, and a new pattern takes effect only at the next
 * StartAttack. SpawnFeathers fires a fixed fan from every gun point. RandomSpawnPosition fires one
 * bullet at a time from a random gun point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CrowBoss_Type02 : CrowBoss_Type01
{
    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        // This is the same pause and park logic as the base class, keyed to this boss's name.
        if (enemySpawnScript.bossType == "CrowBoss_Type02")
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
        sV.anim.SetInteger("Pattern", attackPattern);
    }
    public override void StartAttack()
    {
        gameObject.tag = "EnemyBoss";

        // Patterns 1 and 3 fan feathers; patterns 2 and 4 fire from random points. Speed and delay
        // come from AttackPatterns.
        switch (attackPattern)
        {
            case 1:
                StartCoroutine(SpawnFeathers());
                break;
            case 2:
                StartCoroutine(RandomSpawnPosition());
                break;
            case 3:
                StartCoroutine(SpawnFeathers());
                break;
            case 4:
                StartCoroutine(RandomSpawnPosition());
                break;
            // Pattern 5 and any other value start no attack.
            default:
                break;
        }
    }

    public override void ResetState()
    {
        healthHolder.SetActive(false);

        AudioManager.controller.ChangeMusic(1);

        enemySpawnScript.bossType = null;
        enemySpawnScript.bossSpawned = false;
        enemySpawnScript.currentlySpawned = 0;

        sV.currentHealth = sV.maxHealth;
        StopAllCoroutines();
        SpawnPickup();

        sV.anim.speed = 0;
        sV.anim.applyRootMotion = true;
        // This boss replays its own entry state rather than the base one.
        sV.anim.Play("CrowBoss_Type02_Entry");
        transform.position = new Vector3(0, 0, 20);
    }

    public override void AttackPatterns()
    {
        // Example: health 1200 gives pattern 3, speed 18 and a delay of 0.75; the running loop
        // picks up the new delay on its next wait.
        if (sV.currentHealth > 2000)
        {
            attackPattern = 1;
            sV.bulletDelay = 1.5f;
            bulletSpeed = 17;
        }

        else if (sV.currentHealth > 1500)
        {
            attackPattern = 2;
            sV.bulletDelay = 0.5f;
            bulletSpeed = 15;
        }

        else if (sV.currentHealth > 1000)
        {
            attackPattern = 3;
            bulletSpeed = 18;
            sV.bulletDelay = 0.75f;
        }

        else if (sV.currentHealth > 0)
        {
            attackPattern = 4;
            sV.bulletDelay = 0.2f;
            bulletSpeed = 15;
        }

        else
        {
            attackPattern = 5;
        }
    }

    IEnumerator SpawnFeathers()
    {
        // The pool type is set once, since every feather in the fan is the same bullet.
        sV.objectPooling.objectToMake = sV.bulletType;

        for (int i = 0; i < gunPointArray.Length; i++)
        {
            GameObject gunPoint = gunPointArray[i];
            GameObject obj = sV.objectPooling.GetPoolObject();
            if (obj != null)
            {
                //Set as gun point
                obj.transform.position = gunPoint.transform.position;
                // Feathers take each gun point's own rotation, so the fan's shape comes from how
                // the gun points are placed.
                obj.transform.rotation = gunPoint.transform.rotation;
                obj.GetComponent<BulletController>().moveSpeed = bulletSpeed;
                obj.SetActive(true);
            }
        }

        yield return new WaitForSeconds(sV.bulletDelay);
        // Each wave restarts the coroutine, which keeps reading the latest bulletDelay and
        // bulletSpeed.
        StartCoroutine(SpawnFeathers());
    }

    IEnumerator RandomSpawnPosition()
    {
        // The integer Random.Range leaves out the length, so any gun point can be picked.
        GameObject gunPoint = gunPointArray[Random.Range(0, gunPointArray.Length)];
        GameObject obj = sV.objectPooling.GetPoolObject(sV.bulletType);
        if (obj != null)
        {
            //Set as gun point
            obj.transform.position = gunPoint.transform.position;
            obj.transform.rotation = gunPoint.transform.rotation;
            obj.GetComponent<BulletController>().moveSpeed = bulletSpeed;
            obj.SetActive(true);
        }
        // The short delays in patterns 2 and 4 (0.5 and 0.2) make this a steady stream from random
        // points.
        yield return new WaitForSeconds(sV.bulletDelay);
        StartCoroutine(RandomSpawnPosition());
    }
}

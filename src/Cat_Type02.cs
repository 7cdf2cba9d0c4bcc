/*
 * Adds a firing loop to the cat. The first FixedUpdate after each enable starts ShootFireball,
 * which fires bulletAmount fireballs from the gun point, rests, then restarts itself. Death stops
 * every coroutine before the respawn sequence, which ends the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cat_Type02 : Cat_Type01
{
    //Private
    bool startAttacking = true;

    private void FixedUpdate()
    {
        // The flag makes one loop per enable; OnEnable sets it again for the next reuse.
        if (startAttacking)
        {
            startAttacking = false;
            StartCoroutine(ShootFireball());
        }
    }

    public override IEnumerator Damaged()
    {
        sV.eModel.GetComponent<SpriteRenderer>().color = new Color(255, 0, 0, 100);

        yield return new WaitForSeconds(0.1f);

        // After the flash this variant turns green instead of its default colour.
        sV.eModel.GetComponent<SpriteRenderer>().color = new Color(0, 255, 0, 100);
    }

    public override void TakeHealth(int Damage)
    {
        sV.isDamaged = true;

        sV.currentHealth -= Damage;

        if (sV.currentHealth <= 0)
        {
            //Now we play the score display
            sV.scoreScript.DisplayScore(sV.scoreAmount);
            sV.scoreDisplayText.text = sV.scoreAmount.ToString();

            // Stopping coroutines here ends the firing loop and any running flash before the death
            // sequence starts.
            StopAllCoroutines();
            StartCoroutine(DelayRespawn());
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();

        sV.eModel.GetComponent<SpriteRenderer>().color = sV.defaultSkinColour;

        startAttacking = true;
    }

    public override IEnumerator ShootFireball()
    {
        for (int i = 0; i < sV.bulletAmount; i++)
        {
            sV.objectPooling.objectToMake = sV.bulletType;
            GameObject fireball = sV.objectPooling.GetPoolObject();

            if (fireball != null)
            {
                fireball.transform.position = sV.gunPoint.transform.position;
                // A yaw of 160 to 199 degrees points a +Z bullet back along -Z, spread within
                // about 20 degrees.
                fireball.transform.rotation = Quaternion.Euler(0, Random.Range(160, 200), 0);
                fireball.GetComponent<BulletController>().moveSpeed = 7;
                fireball.SetActive(true);
            }
            yield return new WaitForSeconds(sV.bulletDelay);
        }

        // After a volley the loop rests 1.5 seconds, then starts a fresh copy of itself.
        yield return new WaitForSeconds(1.5f);
        StartCoroutine(ShootFireball());
    }
}

/*
 * Runs a basic cat enemy that flies forward and uses sV state and pooling from its base class.
 * TakeHealth flags damage and starts a red flash in the next Update. At zero health it starts
 * DelayRespawn, which freezes the cat, hides its models, shows the score, may spawn a pickup and
 * deactivates it 1.15 seconds later. OnDisable restores health, speed and visibility so the object
 * can be reused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cat_Type01 : EnemyController
{
    public GameObject catModel;

    //Virtual
    public virtual void Update()
    {
        transform.Translate(0f, 0, sV.moveSpeed * Time.deltaTime);

        // TakeHealth raises this flag and Update clears it, so each hit starts one flash.
        if (sV.isDamaged)
        {
            sV.isDamaged = false;
            StartCoroutine(Damaged());
        }
    }

    //Virtual
    public virtual void OnDisable()
    {
        sV.scoreDisplayText.enabled = false;
        sV.TM_scoreDisplayAnim.enabled = false;

        sV.isDead = false;
        catModel.SetActive(true);
        sV.eModel.SetActive(true);
        sV.currentHealth = sV.maxHealth;
        // Restores the speed that DelayRespawn set to zero.
        sV.moveSpeed = 7;
    }

    //Override
    public override void OnEnable()
    {
        base.OnEnable();

        sV.eModel.GetComponent<SpriteRenderer>().color = sV.defaultSkinColour;
    }

    //Override
    public override void TakeHealth(int Damage)
    {
        sV.isDamaged = true;

        sV.currentHealth -= Damage;

        // DelayRespawn sets isDead before its first yield, so bullets that check isDead stop
        // hitting the cat at once.
        if (sV.currentHealth <= 0)
        {
            //Now we play the score display
            sV.scoreScript.DisplayScore(sV.scoreAmount);
            sV.scoreDisplayText.text = sV.scoreAmount.ToString();

            StartCoroutine(DelayRespawn());
        }
    }

    //Override
    public override void OnTriggerEnter(Collider other)
    {
        // Reset triggers deactivate the cat without scoring or a pickup.
        if (other.tag == "EnemyReset")
        {
            gameObject.SetActive(false);
        }

        else if (other.tag == "Player" && !sV.isDead)
        {
            // Touching the player costs one health and uses up the cat, but only while it is
            // alive.
            other.GetComponent<PlayerController>().TakeHealth(1);
            gameObject.SetActive(false);
        }
    }

    //Override
    public override IEnumerator DelayRespawn()
    {
        //Update transform and death anim
        sV.moveSpeed = 0;
        sV.anim.speed = 1;
        catModel.SetActive(false);
        sV.eModel.SetActive(false);
        sV.isDead = true;
        sV.scoreDisplayText.enabled = true;
        sV.TM_scoreDisplayAnim.enabled = true;
        SpawnPickup();

        // The 1.15 second wait lets the score text animate; OnDisable then hides it.
        yield return new WaitForSeconds(1.15f);

        gameObject.SetActive(false);
    }

    //Override
    public override IEnumerator Damaged()
    {
        sV.eModel.GetComponent<SpriteRenderer>().color = new Color(255, 0, 0, 100);
        // The flash lasts 0.1 seconds before the default colour comes back.
        yield return new WaitForSeconds(0.1f);
        sV.eModel.GetComponent<SpriteRenderer>().color = sV.defaultSkinColour;
    }
}

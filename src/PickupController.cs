/*
 * Drives a dropped pickup that drifts slowly, applies an effect when the player touches it and
 * removes itself after a timed blink. Score pickups hide their model, add points, show a popup for
 * 1.2 s and are then destroyed. Special-attack pickups apply their attack and are deactivated at
 * once. A touch stops the expiry countdown, so the two endings can't overlap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;


public class PickupController : MonoBehaviour
{
    [SerializeField]
    private bool isSpecialAttackPickup;
    [SerializeField]
    private string pickupTypeName;
    [SerializeField]
    private int scoreAmount;

    private ScoreScript scoreScript;
    private PlayerController playerController;
    private Remake_PlayerAttackController playerAttackController;

    [SerializeField]
    private GameObject pickupModel;
    [SerializeField]
    private float duration;
    
    [SerializeField]
    private TextMeshProUGUI scoreDisplayText;
    [SerializeField]
    private Animator TM_scoreDisplayAnim;
    [SerializeField]
    private Collider objectCollider;

    private void Start()
    {
        // Only score pickups use the popup and ScoreScript, so special-attack pickups need neither
        // one set.
        if(!isSpecialAttackPickup)
        {
            scoreDisplayText.enabled = false;
            TM_scoreDisplayAnim.enabled = false;

            scoreScript = GameObject.FindGameObjectWithTag("ScriptHolder").GetComponent<ScoreScript>();
        }

        StartCoroutine(DelayDeath(duration));
        
    }

    private void OnEnable()
    {
        // Turns the collider back on, because every touch path turns it off before the pickup is
        // removed.
        objectCollider.enabled = true;
    }

    private void Update() 
    {
        // Moves 1 unit per second along the local negative Z axis.
        transform.Translate(0, 0, -1 * Time.deltaTime);
    }

    public void PickupType()
    {
        // Turning the collider off first keeps one touch from applying the effect twice.
        // playerController and playerAttackController must already be set by OnTriggerEnter, and
        // names not listed here do nothing.
        objectCollider.enabled = false;
        
        switch(pickupTypeName)
        {
            case "ExtraHealth":
                playerController.AddHealth(1);
                break;

            case "RapidFire":
                playerAttackController.RapidFire();
                break;

            case "BonusDamage":
                playerAttackController.BonusDamage();
                break;
        }

    }

    private void SpecialAttackType()
    {
        objectCollider.enabled = false;

        switch (pickupTypeName)
        {
            case "Type1":
                playerAttackController.SpecialAttack_One();
                break;
            
            case "Type2":
                playerAttackController.SpecialAttack_Two();
                break;

            case "Type3":
                playerAttackController.SpecialAttack_Three();
                break;

            case "Type4":
                playerAttackController.SpecialAttack_Four();
                break;

            case "Type5":
                playerAttackController.SpecialAttack_Five();
                break;

            case "Type6":
                playerAttackController.SpecialAttack_Six();
                break;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // The player's components are cached here because the effect methods call them.
            playerController = other.GetComponent<PlayerController>();
            playerAttackController = other.GetComponent<Remake_PlayerAttackController>();

            if(!isSpecialAttackPickup)
            {
                pickupModel.SetActive(false);
                scoreScript.DisplayScore(scoreAmount);
                scoreDisplayText.text = scoreAmount.ToString();

                PickupType();
                // Stopping DelayDeath keeps its blink from showing the hidden model again or
                // removing the object before the popup ends.
                StopAllCoroutines();
                StartCoroutine(ShowScore());

            }

            else
            {
                SpecialAttackType();
                gameObject.SetActive(false);
            }

        }
    }
    

    IEnumerator ShowScore()
    {
        scoreDisplayText.enabled = true;
        TM_scoreDisplayAnim.enabled = true;
       
        yield return new WaitForSeconds(1.2f);

        if(!isSpecialAttackPickup)
        {
            Destroy(this.gameObject);
        }
        else
        {
            gameObject.SetActive(false);
        }
        
    }

    IEnumerator DelayDeath(float duration)
    {
        yield return new WaitForSeconds(duration);
        
        // Five off-on cycles of 0.4 s each blink for 2 s, so with a duration of 5 the pickup is
        // removed at 7 s.
        for (int i = 0; i < 5; i++)
        {
            pickupModel.SetActive(false);
            yield return new WaitForSeconds(0.2f);
            pickupModel.SetActive(true);
            yield return new WaitForSeconds(0.2f);
        }

        if(!isSpecialAttackPickup)
        {
            Destroy(this.gameObject);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}

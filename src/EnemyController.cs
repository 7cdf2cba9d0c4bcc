/*
 * Provides the shared behaviour of enemies that fire pooled bullets: scene lookups, damage,
 * scoring on death, a timed respawn and a repeating burst of shots. All state lives in the
 * serialized SharedVariables bundle, so subclasses read and write the same fields. A kill goes
 * through TakeHealth, which stops every coroutine and starts DelayRespawn; that hides the model,
 * drops a pickup, waits, then calls SpawnMethod to reset health and restart firing. The crow types
 * poll isDamaged in their own Update to play the hit flash.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;


[System.Serializable] public class SharedVariables
{
    public ObjectPooling objectPooling; // Manages the object pooling.
    public GameObject objectPoolingEnemyBullets; // Manages the object pooling.
    public GameObject eModel; // A reference to the enemy model.
    public Color defaultSkinColour;
    public Animator anim;

    [Header("Health")]
    public int currentHealth; // The current amount of health pickups the enemy has.
    public int maxHealth; // The maximum amount of health pickups the enemy can have.
    public bool isDamaged; // Is the enemy damaged? Changes the model colour.
    public bool isDead;

    [Header("Attack")]
    public GameObject gunPoint;
    public float randomX; // Used for the X position between -5 and 5.
    public int bulletAmount; // The number of bullets the enemy fires.
    public float bulletDelay = 0.5f; // The delay between each bullet.
    public GameObject bulletType;

    [Header("Score")]
    public GameObject scriptHolder;
    public ScoreScript scoreScript;
    public int scoreAmount;
    public TextMeshProUGUI scoreDisplayText;
    public Animator TM_scoreDisplayAnim;

    public float moveSpeed = 7;
    [Header(" ")]
    public AudioSource audioSource;

}

/// <summary>
/// chanceToSpawn is a percentage, compared against a roll from 0 to 100.
/// </summary>
[System.Serializable] public class PickupClass
{
    public GameObject pickupObject;
    public float chanceToSpawn;
}

public class EnemyController : MonoBehaviour
{
    public SharedVariables sV;
    public List<PickupClass> pickupList = new List<PickupClass>();

    // VIRTUAL/OVERRIDE FUNCTIONS:
    public virtual void Start()
    {
        // Both lookups need objects with these tags in the scene, and every enemy finds the same
        // bullet pool.
        sV.objectPoolingEnemyBullets = GameObject.FindGameObjectWithTag("ObjectPoolingEnemyBullet");
        sV.objectPooling = sV.objectPoolingEnemyBullets.GetComponent<ObjectPooling>();

        sV.scriptHolder = GameObject.FindGameObjectWithTag("ScriptHolder");
        sV.scoreScript = sV.scriptHolder.GetComponent<ScoreScript>();

        sV.scoreDisplayText.enabled = false;
        sV.TM_scoreDisplayAnim.enabled = false;

        sV.anim.speed = 0;
        
        sV.currentHealth = sV.maxHealth;
    }

    public virtual void OnEnable()
    {
        sV.anim.speed = 0;
    }

    public virtual void TakeHealth(int Damage)
    {
        sV.isDamaged = true;
        // Health can drop below zero, and any value at or under zero counts as a kill.
        sV.currentHealth -= Damage;

        if(sV.currentHealth <= 0)
        {
            sV.scoreScript.DisplayScore(sV.scoreAmount);
            
            sV.scoreDisplayText.text = sV.scoreAmount.ToString();

            // Stopping first ends the firing loop and any path coroutine, so neither keeps running
            // during the death delay.
            StopAllCoroutines();
            StartCoroutine(DelayRespawn());
        }
    }

    public virtual void SpawnMethod()
    {
        sV.eModel.SetActive(true);
        sV.currentHealth = sV.maxHealth;

        // Integer Random.Range leaves out the top value, so X is a whole number from -5 to 4.
        sV.randomX = Random.Range(-5, 5);
        transform.position = new Vector3(sV.randomX, 0, 13);
        // Stops the old firing loop so only one runs; during the respawn delay none runs, and
        // DelayRespawn must go on to end the death.
        if(!sV.isDead)
        {
            StopAllCoroutines();
        }
        StartCoroutine(ShootFireball());
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // EnemyReset box triggers to reset the position and health of the enemy.

        if(other.tag == "EnemyReset")
        {
            SpawnMethod();
        }

        else if(other.tag == "Player")
        {
            // A dead enemy does no harm, so touching it during the respawn delay costs the player
            // no health.
            if(!sV.isDead)
            {
                other.GetComponent<PlayerController>().TakeHealth(1);
                SpawnMethod();
            }
        }
        
    }

    public virtual void SpawnPickup()
    {
        for(int i = 0; i < pickupList.Count; i++)
        {
            // Pickups are tried in list order and the first success wins. With chances of 10 and
            // 50, the second one drops 0.9 × 50 = 45% of the time.
            if(Random.value * 100 < pickupList[i].chanceToSpawn)
            {
                Instantiate(pickupList[i].pickupObject, transform.position, Quaternion.identity);
                break;
                
            }
        }
    }

    public virtual IEnumerator ShootFireball()
    {
        for(int i = 0; i < sV.bulletAmount; i++)
        {
            // The pool is shared and matches objects by prefab name, so the bullet type must be
            // set before each request. A null return skips that shot.
            sV.objectPooling.objectToMake = sV.bulletType;
            GameObject bullet = sV.objectPooling.GetPoolObject();

            if(bullet != null)
            {
                bullet.transform.position = sV.gunPoint.transform.position;
                bullet.transform.rotation = Quaternion.Euler(0, Random.Range(160, 200), 0);
                bullet.GetComponent<BulletController>().moveSpeed = 10;
                bullet.SetActive(true);
            }
            
            yield return new WaitForSeconds(sV.bulletDelay);
            
        }
        // With 3 bullets 0.5 s apart, shots leave at 0, 0.5 and 1.0 s and the next burst starts at
        // 4.0 s. Restarting as a new coroutine lets StopAllCoroutines end the chain.
        yield return new WaitForSeconds(2.5f);
        StartCoroutine(ShootFireball());
    }

    public virtual IEnumerator Damaged()
    {
        sV.eModel.GetComponent<SpriteRenderer>().color = new Color(255f, 0f, 0f, 100f);
        yield return new WaitForSeconds(0.1f);
        sV.eModel.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 100f);
    }

    public virtual IEnumerator DelayRespawn()
    {
        // A speed of 0 stops forward flight while the death animation plays at normal speed.
        sV.moveSpeed = 0;
        sV.anim.speed = 1;
        sV.scoreDisplayText.enabled = true;
        sV.TM_scoreDisplayAnim.enabled = true;
        sV.TM_scoreDisplayAnim.Play("scorePopup", -1, 0f);
        SpawnPickup();
        // isDead stays set for the whole delay, so SpawnMethod leaves this coroutine running and
        // contact with the player does no harm.
        sV.isDead = true;
        

        sV.eModel.SetActive(false);
        yield return new WaitForSeconds(1.15f);
        // Restores the fixed speed of 7, the field's default, whatever the speed was before the
        // death.
        sV.moveSpeed = 7;
        sV.scoreDisplayText.enabled = false;
        sV.TM_scoreDisplayAnim.enabled = false;

        sV.isDead = false;
        SpawnMethod();
    }

    public void PauseDeathAnimation()
    {
        sV.anim.speed = 0;
    }

    public void PlayDeathAudio()
    {
        sV.audioSource.Play();
    }
}

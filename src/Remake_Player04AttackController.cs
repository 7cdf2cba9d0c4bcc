/*
 * Adds a second fire stream to the base controller: besides the pooled bullets, it fires bursts of
 * flareType flares on their own timer and count. Start records the flare defaults after the base
 * records the bullet ones. The overrides of ResetAttack, RapidFire and SpecialAttack_Six act on
 * both streams.
 */
using System.Collections;
using UnityEngine;

public class Remake_Player04AttackController : Remake_PlayerAttackController
{
    [Header("Type 4")]
    [Range(0.0f, 5.0f)]
    public float flareFireRate;
    [SerializeField] private float flareNextFire;
    [HideInInspector] public int defaultFlarePerRate;
    [HideInInspector] public float defaultFlareFireRate;
    public int flarePerRate = 2;

    public override void Start()
    {
        base.Start();
        defaultFlareFireRate = flareFireRate;
        defaultFlarePerRate = flarePerRate;
    }

    public override void Update()
    {
        base.Update();
        // The flare timer only moves forward while the ship is not respawning, so the first burst
        // after a respawn fires at once.
        if(Time.time > flareNextFire)
        {
            if(!playerController._isSpawning)
            {
                flareNextFire = Time.time + flareFireRate;
                StartCoroutine(SpawnFlares());
            }
        }
    }

    public virtual IEnumerator SpawnFlares()
    {
        // With the default of 2, each burst releases two flares 0.1 s apart; during a respawn the
        // loop runs out without spawning or waiting.
        for (int i = 0; i < flarePerRate; i++)
        {
            if (!playerController._isSpawning)
            {
                GameObject obj = objectPooling.GetPoolObject(flareType);
                if (obj != null)
                {
                    obj.transform.position = gunPoint.transform.position;
                    obj.transform.rotation = gunPoint.transform.rotation;
                    obj.SetActive(true); // SPAWNS THE BULLET 
                }
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    public override void ResetAttack()
    {
        usingPickUp = false;
        flareType = bulletTypeArray[(int)bullet.missileFlare_Type04];
        flareFireRate = defaultFlareFireRate;
        flarePerRate = defaultFlarePerRate;
        objectPooling.objectToMake = bulletTypeArray[(int)bullet.playerBullet];
        fireRate = defaultFireRate;
        bulletPerRate = defaultBulletPerRate;
    }

    /// <summary>
    /// Unlike the base version, rapid fire here shortens only the flare interval and leaves the
    /// bullet fire rate unchanged.
    /// </summary>
    public override void RapidFire()
    {
        if (!usingPickUp)
        {
            flareFireRate = rapidFire_FireRate;
            StartCoroutine(PickupLength(5));
        }
    }
   
    public override void SpecialAttack_Six()
    {
        // Stopping all coroutines cancels the previous pick-up timer and any running burst, so
        // only the new 4 s timer triggers the reset.
        StopAllCoroutines();
        flareType = bulletTypeArray[(int)bullet.missileFlare_Type05];
        objectPooling.objectToMake = bulletTypeArray[(int)bullet.playerBullet_Type06];
        flareFireRate = 0.3f;
        flarePerRate = 1;
        fireRate = 0.3f;
        StartCoroutine(PickupLength(4));
    }
}

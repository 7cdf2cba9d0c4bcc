/*
 * Fires the player's bullets from the pool automatically and runs the timed pick-up and special
 * attacks that change the prefab and rates in use. Start records the default rate and count. Each
 * attack changes objectToMake on the pool and the rate fields, then starts PickupLength, and
 * ResetAttack later restores the recorded defaults. All firing loops check the player controller's
 * _isSpawning flag. Subclasses extend Start, Update, ResetAttack, RapidFire and SpecialAttack_Six.
 */
using System.Collections;
using UnityEngine;

public class Remake_PlayerAttackController : MonoBehaviour
{
    // Script variables
    public PlayerController playerController;
    public ObjectPooling objectPooling; // Object Pooling Script

    // GameObjects
    public GameObject gunPoint; // isn't always on this object

    [Header("Bullet Variables")]
    public GameObject flareType;
    public GameObject[] bulletTypeArray;   
    public float rapidFire_FireRate;
    [HideInInspector] public float defaultFireRate;
    [HideInInspector] public int defaultBulletPerRate;
    public bool usingPickUp;
    #region Type Five Variables
    private bool isType5_SpecialAttack;
    private MissileFlare_Type03 missileFlare;
    #endregion
    // Bullet Variables
    // These are mainly used for the Special Attacks
    [Range(0.07f, 1.0f)] public float fireRate = 0.5f;
    [Range(1, 5)] public int bulletPerRate = 1;
    [Range(0.1f, 0.5f)] [SerializeField] private float delayPerBullet = 0.1f; 
    /// <summary>
    /// The time after which the next volley may start; Update moves it forward by fireRate on each
    /// volley, so a 0.5 s rate gives two volleys a second.
    /// </summary>
    public float nextFire = 0.5f;
    
    //Special Attack Variables
    [SerializeField] private int numOfFlares = 40;
    [SerializeField] private float flaresPerRate = 0.1f;
    /// <summary>
    /// Each Type03 missile in special attack five gets one of these two x values at random.
    /// </summary>
    private readonly float[] xPos = { -1.5f, 1.5f };

    // --------------------------------------------------------

    public virtual void Start()
    {
        objectPooling.objectToMake = bulletTypeArray[(int)bullet.playerBullet];
        // These values become the defaults that ResetAttack restores, so the inspector values at
        // startup define the normal attack.
        defaultFireRate = fireRate;
        defaultBulletPerRate = bulletPerRate;
    }

    public virtual void Update()
    {
        if (Time.time > nextFire && playerController._isSpawning == false)
        {
            nextFire = Time.time + fireRate;
            StartCoroutine(ShootFireball());
        }
        
        // E starts special attack three directly and replaces any running pick-up, because that
        // method stops all coroutines first.
        if (Input.GetKeyDown(KeyCode.E))
        {
            SpecialAttack_Three();
        }
    }

    private IEnumerator ShootFireball()
    {
        // Fires bulletPerRate bullets delayPerBullet apart; special attack four's 30 bullets at a
        // 0.1 s delay take 3 s, inside its 4 s volley interval. Bullets are taken from the pool
        // without naming a prefab, while the attacks change objectToMake.
        for (int bullet = 0; bullet < bulletPerRate; bullet++)
        {
            if (playerController._isSpawning == false)
            {
                GameObject obj = objectPooling.GetPoolObject();
                if (obj != null)
                {
                    obj.transform.position = gunPoint.transform.position;
                    obj.transform.rotation = gunPoint.transform.rotation;
                    AudioManager.controller.Play("PlayerShooting");
                    obj.SetActive(true); // Spawn Bullet
                }

                yield return new WaitForSeconds(delayPerBullet);
            }
        }
    }
    // Special Attack
    public IEnumerator SpawnFirefliesForSpecialAttack()
    {
        // Special attack one sends 40 flares 0.1 s apart, about 4 s of its 5 s pick-up. While the
        // ship respawns, the remaining iterations pass without spawning or waiting.
        for (int flare = 0; flare < numOfFlares; flare++)
        {
            if (playerController._isSpawning == false)
            {
                GameObject flareObj = objectPooling.GetPoolObject(flareType);
                if (flareObj != null)
                {
                    flareObj.transform.position = gunPoint.transform.position;
                    flareObj.transform.rotation = gunPoint.transform.rotation;

                    // Find Missile Bullets
                    if (isType5_SpecialAttack == true) // is the special attack the missile bullets
                    {
                        missileFlare = flareObj.GetComponent<MissileFlare_Type03>();
                        // Random.Range with ints excludes the upper bound, so the index is 0 or 1.
                        missileFlare.xPos = xPos[Random.Range(0, xPos.Length)];
                    }
                    flareObj.SetActive(true); // Spawn Bullet
                }  
                yield return new WaitForSeconds(flaresPerRate);
            }

        }
        // Cleared when the loop ends; special attacks one and six also clear it, since their
        // StopAllCoroutines skips this line.
        isType5_SpecialAttack = false;
    }
    // Length Of Time of the Shoot Attack
    public IEnumerator PickupLength(float length)
    {
        // Losing health stops this timer before ResetAttack, so it never resets a later
        // pick-up.
        usingPickUp = true;
        yield return new WaitForSeconds(length);
        ResetAttack();
    }

    // Reset the attack after Health was taken
    public virtual void ResetAttack()
    {
        // Only the bullet prefab, rate and count go back to their defaults; flareType, the flare
        // count and the flare interval keep the values the last attack set.
        usingPickUp = false;
        objectPooling.objectToMake = bulletTypeArray[(int)bullet.playerBullet];
        fireRate = defaultFireRate;
        bulletPerRate = defaultBulletPerRate;
    }

    // Pick Up Attacks
    public virtual void RapidFire()
    {
        // A running pick-up blocks this one; the special attacks ignore usingPickUp and replace
        // whatever is running.
        if (!usingPickUp)
        {
            fireRate = rapidFire_FireRate;
            StartCoroutine(PickupLength(5));
        }
    }

    public void BonusDamage()
    {
        if (!usingPickUp)
        {
            objectPooling.objectToMake = bulletTypeArray[(int)bullet.playerBullet_Strong];
            StartCoroutine(PickupLength(7));
        }
    }

    // Special Attack Attacks
    public void SpecialAttack_One()
    {
        // Stopping all coroutines first cancels running volleys, flare streams and the previous
        // pick-up timer, so the timer started below is the one that triggers the reset.
        StopAllCoroutines();
        isType5_SpecialAttack = false;
        objectPooling.objectToMake = bulletTypeArray[(int)bullet.playerBullet_Type03];
        flareType = bulletTypeArray[(int)bullet.missileFlare];
        flaresPerRate = 0.1f;
        numOfFlares = 40;
        StartCoroutine(SpawnFirefliesForSpecialAttack());
        StartCoroutine(PickupLength(5));
    }

    public void SpecialAttack_Two()
    {
        StopAllCoroutines();
        fireRate = 0.6f;
        bulletPerRate = 3;
        objectPooling.objectToMake = bulletTypeArray[(int)bullet.playerBullet_Type01];
        StartCoroutine(PickupLength(5));
    }

    public void SpecialAttack_Three() 
    {
        StopAllCoroutines();
        fireRate = 0.3f;
        bulletPerRate = 1;
        objectPooling.objectToMake = bulletTypeArray[(int)bullet.playerBullet_Type02];
        StartCoroutine(PickupLength(5));
    }
    
    public void SpecialAttack_Four()
    {
        StopAllCoroutines();
        bulletPerRate = 30;
        // Gives 30 bullets with a 4 s gap between volleys; nextFire is left as it was, so the new
        // rate takes effect from the following volley.
        fireRate = 4;
        objectPooling.objectToMake = bulletTypeArray[(int)bullet.playerBullet_Type04];
        StartCoroutine(PickupLength(4));
    }

    public void SpecialAttack_Five()
    {
        StopAllCoroutines();
        // Set before the flare stream starts so that each Type03 missile gets its random x
        // position.
        isType5_SpecialAttack = true;
        fireRate = 0.5f;
        bulletPerRate = 1;
        objectPooling.objectToMake = bulletTypeArray[(int)bullet.playerBullet_Type05];
        flareType = bulletTypeArray[(int)bullet.missileFlare_Type03];
        flaresPerRate = 0.1f;
        numOfFlares = 40;
        StartCoroutine(SpawnFirefliesForSpecialAttack());
        StartCoroutine(PickupLength(5));
    }

    public virtual void SpecialAttack_Six()
    {
        StopAllCoroutines();
        isType5_SpecialAttack = false;
        fireRate = 0.5f;
        bulletPerRate = 1;
        objectPooling.objectToMake = bulletTypeArray[(int)bullet.playerBullet_Type06];
        flareType = bulletTypeArray[(int)bullet.missileFlare_Type05];
        flaresPerRate = 0.3f;
        numOfFlares = 22;
        StartCoroutine(SpawnFirefliesForSpecialAttack());
        StartCoroutine(PickupLength(6));
    }
}

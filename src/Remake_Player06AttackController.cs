/*
 * Type 6 variant of the type 4 controller, whose reset makes the Type05 missiles the flare prefab.
 * Until the first ResetAttack, flareType keeps the prefab set in the inspector.
 */
using System.Collections;
using UnityEngine;

public class Remake_Player06AttackController : Remake_Player04AttackController
{
    public override IEnumerator SpawnFlares()
    {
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
        flareType = bulletTypeArray[(int)bullet.missileFlare_Type05];
        flareFireRate = defaultFlareFireRate;
        flarePerRate = defaultFlarePerRate;
        objectPooling.objectToMake = bulletTypeArray[(int)bullet.playerBullet];
        fireRate = defaultFireRate;
        bulletPerRate = defaultBulletPerRate;
    }   

    public override void SpecialAttack_Six()
    {
        StopAllCoroutines();
        // Unlike type 4, this special attack keeps the current flare prefab and flare count and
        // changes only the bullet prefab and both fire intervals.
        objectPooling.objectToMake = bulletTypeArray[(int)bullet.playerBullet_Type06];
        flareFireRate = 0.3f;
        fireRate = 0.3f;
        StartCoroutine(PickupLength(4));
    }
}

/*
 * Reuses the flight-and-slide pattern with the side points moved to z -12, and replaces the firing
 * loop with shorter-paused bursts of bullets at random speeds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Crow_Type03 : Crow_Type02
{

    public override void Start()
    {
        // Same as CrowType02 but moves differently. 
        // Code is overwritten to match the new path.

        base.Start();

        // These are set after base.Start, so they replace the parent's points before the first
        // arrival check runs.
        rightPath = new Vector3(8.5f, 0, -12);
        leftPath = new Vector3(-8.5f, 0, -12);

        StartCoroutine(ShootFireball());
    }

    /// <summary>
    /// Each bullet gets a whole-number speed from 5 to 9. With 3 bullets 0.5 s apart, shots leave
    /// at 0, 0.5 and 1.0 s and the next burst starts at 2.0 s.
    /// </summary>
    public override IEnumerator ShootFireball()
    {
        for(int i = 0; i < sV.bulletAmount; i++)
        {
            sV.objectPooling.objectToMake = sV.bulletType;
            GameObject bullet = sV.objectPooling.GetPoolObject();

            if(bullet != null)
            {
                bullet.transform.position = sV.gunPoint.transform.position;
                bullet.transform.rotation = Quaternion.Euler(0, Random.Range(160, 200), 0);
                bullet.GetComponent<BulletController>().moveSpeed = Random.Range(5, 10);
                bullet.SetActive(true);
            }
            
            yield return new WaitForSeconds(sV.bulletDelay);
        }
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(ShootFireball());
    }
}

/*
 * Flies an enemy forward for a random time, then slides it toward one of two fixed side points,
 * and reaching either point restarts the flight from z 13. CrowPath sets the phase in pathPart and
 * the side in pathRoot, Update moves the crow according to the phase, and FixedUpdate watches for
 * arrival. Firing runs through the inherited burst loop, and a respawn restarts both coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Crow_Type02 : EnemyController
{
    /// <summary>
    /// This is 0 while flying forward and 1 while sliding to a side point, and only CrowPath
    /// changes it.
    /// </summary>
    [HideInInspector]
    public int pathPart;
    [HideInInspector]
    public int pathRoot;
    
    [HideInInspector]
    public Vector3 rightPath;
    [HideInInspector]
    public Vector3 leftPath;

    [Header("Crow_Type02 Variables")]
    public float minSlideSpeed;
    public float maxSlideSpeed;
    public float minFlightTime;
    public float maxFlightTime;
    

    public override void Start()
    {
        base.Start();

        StartCoroutine(CrowPath());

        rightPath = new Vector3(8.5f, 0, 7);
        leftPath = new Vector3(-8.5f, 0, 7);

        StartCoroutine(ShootFireball());
    }

    public virtual void Update()
    {
        if(sV.isDead == false)
        {
            if(pathPart == 0)
            {
                transform.Translate(0, 0, sV.moveSpeed * Time.deltaTime);
            }

            else if(pathPart == 1)
            {
                // pathRoot is 0 to 9, so 6 to 9 picks the right point (four in ten) and 0 to 5
                // picks the left one.
                if(pathRoot >= 6)
                {
                    // The step speed is drawn again each frame between the two slide limits.
                    transform.position = Vector3.MoveTowards(transform.position, rightPath, Random.Range(minSlideSpeed, maxSlideSpeed) * Time.deltaTime);
                }
                
                else
                {
                    transform.position = Vector3.MoveTowards(transform.position, leftPath, Random.Range(minSlideSpeed, maxSlideSpeed) * Time.deltaTime);
                }
            }
        }

        if(sV.isDamaged == true)
        {
            sV.isDamaged = false;
            StartCoroutine(Damaged());
        }
    }

    private void FixedUpdate() 
    {
        // CrowPath puts the crow back at z 13 at once, so this condition holds for only one step
        // per arrival.
        if(Vector3.Distance(transform.position, rightPath) <= 0.2f || Vector3.Distance(transform.position, leftPath) <= 0.2f)
        {
            StartCoroutine(CrowPath());
        }    
    }

    public override void SpawnMethod()
    {
        sV.eModel.SetActive(true);
        sV.currentHealth = sV.maxHealth;
        // As in the base, the old path and firing loop stop unless the respawn delay runs.
        if(!sV.isDead)
        {
            StopAllCoroutines();
        }
        StartCoroutine(CrowPath());
        StartCoroutine(ShootFireball());
    }

    IEnumerator CrowPath()
    {
        pathPart = 0;
        sV.randomX = Random.Range(-5, 5);
        transform.position = new Vector3(sV.randomX, 0, 13);

        yield return new WaitForSeconds(Random.Range(minFlightTime, maxFlightTime));
        pathPart = 1;
        pathRoot = Random.Range(0, 10);
    }
    

}

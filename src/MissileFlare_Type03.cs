using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds beside the player at xPos for 0.5s, then homes like Type01.
/// </summary>
public class MissileFlare_Type03 : MissileFlare_Type01
{
    //Unity Inspector Variables
    [SerializeField] GameObject player;

    //Public
    public float xPos;

    //Private
    Vector3 startingPosition;
    bool moveToEnemy = false;

    //Override
    public override void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");

        transform.rotation = Random.rotation;
        missileTarget = GameObject.FindGameObjectWithTag("MissileTarget");
        
        // On first enable both OnEnable and Start start this coroutine, so the second run restarts
        // the hold.
        StartCoroutine(MoveToEnemy());
    }

    public override void OnEnable()
    {
        transform.rotation = Random.rotation;
        // directionTimer is not reset here, so a reused missile may home at once.
        StartCoroutine(MoveToEnemy());
    }

    public override void Update()
    {
        //Stay in front of player while following direction and isSpecial gets set to false
        if (!moveToEnemy)
        {
            // Keeps the missile offset from the player on X while it waits.
            startingPosition = new Vector3(player.transform.position.x + xPos, player.transform.position.y, player.transform.position.z);
            transform.position = Vector3.MoveTowards(transform.position, startingPosition, startingSpeed * Time.deltaTime);
        }

        //Move to enemy
        else
        {
            //Call method from parent calss
            EnemyFinder();
        }

        AddEnemyToArray();
        closestEnemy = GetClosestEnemy();
    }

    IEnumerator MoveToEnemy()
    {
        moveToEnemy = false;

        yield return new WaitForSeconds(0.5f);

        moveToEnemy = true;
    }
}

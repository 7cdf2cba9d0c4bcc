/*
 * Flies an enemy along its local forward axis at the shared speed from a random X at z 13, firing
 * the inherited bullet bursts and flashing red whenever isDamaged is raised.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class Crow_Type01 : EnemyController
{
    
    public override void Start()
    {
        base.Start();
        sV.randomX = Random.Range(-5, 5);
        transform.position = new Vector3(sV.randomX, 0, 13);
        StartCoroutine(ShootFireball());
    }

    public virtual void Update()
    {
        transform.Translate(0, 0, sV.moveSpeed * Time.deltaTime);

        if(sV.isDamaged == true)
        {
            sV.isDamaged = false;
            StartCoroutine(Damaged());
        }
    }

}

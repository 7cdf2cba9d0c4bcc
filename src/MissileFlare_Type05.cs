using UnityEngine;

/// <summary>
/// Homing missile with no random launch angle that turns to face what it chases.
/// </summary>
public class MissileFlare_Type05 : MissileFlare_Type01
{
    //Override
    public override void Start()
    {
        missileTarget = GameObject.FindGameObjectWithTag("MissileTarget");
    }

    public override void OnEnable()
    {
        directionTimer = 0;
    }

    public override void EnemyFinder()
    {
        //Move with speed
        transform.Translate(0f, 0, startingSpeed * Time.deltaTime);
        directionTimer += Time.deltaTime;

        if (directionTimer >= 0.2f)
        {
            //If we have an enemy then move towards him
            if (closestEnemy != null)
            {
                transform.position = Vector3.MoveTowards(transform.position, closestEnemy.transform.position, moveSpeed * Time.deltaTime);
                //Look at enemy
                transform.LookAt(closestEnemy.transform);
                //Check and see if current enemy is dead
                if (eController.sV.isDead)
                {
                    closestEnemy = GetClosestEnemy();
                }
            }
            //If we don't then stay towards missileTarget
            else
            {
                transform.position = Vector3.MoveTowards(transform.position, missileTarget.transform.position, moveSpeed * Time.deltaTime);
                //Look at missileTarget
                transform.LookAt(missileTarget.transform);
            }
        }
    }
}

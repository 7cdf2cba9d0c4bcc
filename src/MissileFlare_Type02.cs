/*
 * Reuses the homing flare and randomizes its rotation again on every enable.
 */
using UnityEngine;

public class MissileFlare_Type02 : MissileFlare_Type01
{
    //Override
    public override void OnEnable()
    {
        transform.rotation = Random.rotation;
        // Resetting the timer gives a reused flare its 0.2 second straight flight before it homes
        // again.
        directionTimer = 0;
    }
}

/*
 * Exercises the player's special attacks: each pickup swaps the pooled bullet, fire rate and
 * bullets per shot, and may launch flares, until its length runs out and the defaults return.
 * Other tests follow a homing flare to the nearest living enemy or to the missile target, check
 * the type four flare's sweep, and time the drop of a pickup.
 */
using UnityEngine;
using Xunit;

public class SpecialAttackTests
{
    [Fact]
    public void EachSpecialPickupAndKeyESetBulletsRateAndFlaresUntilPickupLengthResetsThem()
    {
        Remake_PlayerAttackController attack = Play.Fight().GetComponent<Remake_PlayerAttackController>();
        (string pickup, string bullets, float rate, int perRate, string flare, float length)[] attacks =
        {
            ("Type1", "PlayerBullet_Type03", 0.5f, 1, "MissileFlare", 5),
            ("Type2", "PlayerBullet_Type01", 0.6f, 3, null, 5),
            ("Type3", "PlayerBullet_Type02", 0.3f, 1, null, 5),
            ("Type4", "PlayerBullet_Type04", 4, 30, null, 4),
            ("Type5", "PlayerBullet_Type05", 0.5f, 1, "MissileFlare_Type03", 5),
            ("Type6", "PlayerBullet_Type06", 0.5f, 1, "MissileFlare_Type05", 6)
        };
        // Each pickup is spawned on the ship at (6, 1). After 0.2 seconds it is hidden but not
        // destroyed and its settings apply. Once its length passes, the pool goes back to
        // PlayerBullet at rate 0.5.
        foreach ((string pickup, string bullets, float rate, int perRate, string flare, float length) in attacks)
        {
            GameObject drop = Play.Spawn(pickup, 6, 1);
            Play.Wait(0.2f);
            Assert.False(drop.activeSelf);
            Assert.True(drop != null);
            Assert.Equal(bullets, attack.objectPooling.objectToMake.name);
            Assert.Equal(rate, attack.fireRate);
            Assert.Equal(perRate, attack.bulletPerRate);
            Assert.True(flare == null || Play.Active(flare + "(Clone)").Length > 0);
            Play.Wait(length);
            Assert.Equal("PlayerBullet", attack.objectPooling.objectToMake.name);
            Assert.Equal(0.5f, attack.fireRate);
        }
        // Collecting the pickups adds nothing to the score.
        Assert.Equal("0", Play.Score);

        // Key E switches to the same bullets the Type3 pickup gives.
        Input.Press(KeyCode.E);
        Play.Wait(Engine.FrameTime);
        Assert.Equal("PlayerBullet_Type02", attack.objectPooling.objectToMake.name);

        // Special attack one taken while five's flares still come fires its own flares.
        Play.Spawn("Type5", 6, 1);
        Play.Wait(0.5f);
        int flares = Play.Active("MissileFlare(Clone)").Length;
        Play.Spawn("Type1", 6, 1);
        Play.Wait(0.5f);
        Assert.True(Play.Active("MissileFlare(Clone)").Length > flares);
    }

    [Fact]
    public void AHomingFlareReachesTheNearestLivingEnemyElseHeadsForTheMissileTarget()
    {
        Play.Fight();
        EnemyController near = Play.Spawn("Cat_Type01", -8, 0, 180).GetComponent<EnemyController>();
        EnemyController far = Play.Spawn("Cat_Type01", 8, 10, 180).GetComponent<EnemyController>();
        Play.Wait(Engine.FrameTime);
        // At speed zero both cats hold still. The flare from (-6, 0) hits only the nearer one,
        // which drops to 4 health while the far one keeps 6.
        near.sV.moveSpeed = far.sV.moveSpeed = 0;
        Play.Spawn("MissileFlare", -6, 0);
        Play.Wait(1.5f);
        Assert.Equal(4, near.sV.currentHealth);
        Assert.Equal(6, far.sV.currentHealth);

        // With both cats killed the flare has no enemy to chase, so within a second it must come
        // within 27 units of MissileTarget.
        near.TakeHealth(10);
        far.TakeHealth(10);
        GameObject flare = Play.Spawn("MissileFlare", 0, 0);
        Play.Wait(1);
        Assert.True(Vector3.Distance(flare.transform.position, Play.Find("MissileTarget").transform.position) < 27);
    }

    [Fact]
    public void TheTypeFourFlareSweepsSixtyDegreesEachWay()
    {
        Play.Fight();
        GameObject flare = Play.Spawn("MissileFlare_Type04", 0, -5);
        // At speed zero only the turning remains. Over 370 frames the extreme headings must reach
        // about 60 degrees either side of +z.
        flare.GetComponent<MissileFlare_Type04>().moveSpeed = 0;
        float least = 0, most = 0;
        for (int i = 0; i < 370; i++)
        {
            Engine.Frame();
            Vector3 heading = flare.transform.rotation * new Vector3(0, 0, 1);
            // Atan2(x, z) gives the yaw measured from the z axis, so a heading of (1, 0, 1) gives
            // 45.
            float yaw = System.MathF.Atan2(heading.x, heading.z) * 180 / System.MathF.PI;
            least = System.Math.Min(least, yaw);
            most = System.Math.Max(most, yaw);
        }
        Assert.InRange(least, -60.5f, -59);
        Assert.InRange(most, 59, 60.5f);
    }

    [Fact]
    public void ASpecialPickupForAnObtainedTypeDropsAtTheTopAfterSixtyToNinetySeconds()
    {
        Play.Fight();
        // With dropChance at 100 only the timing is tested. The field is checked every half second
        // up to 95 seconds.
        Play.Set(Play.Get<SpecialAttackSpawner>("ScriptHolder"), "dropChance", 100f);
        while (Play.Active("Type1(Clone)").Length == 0 && Time.time < 95)
        {
            Play.Wait(0.5f);
        }
        // The drop must come between 60 and 90 seconds, plus 0.6 seconds of slack for the
        // half-second checks, and appear near z = 13 at the top.
        Assert.InRange(Time.time, 60, 90.6f);
        Assert.InRange(Play.Active("Type1(Clone)")[0].transform.position.z, 12.4f, 13);
    }
}

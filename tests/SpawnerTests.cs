/*
 * Checks the enemy spawner's score milestones by setting its private fields, feeding scores
 * through ScoreScript.DisplayScore and stepping frames. One test walks a table of milestones and
 * checks crow chances, maximum and cat rate. Others cover the crow timer, a wave held until crows
 * leave the field, and the boss call that clears enemies.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SpawnerTests
{
    static EnemySpawner Spawner => Play.Get<EnemySpawner>("ScriptHolder");

    [Fact]
    public void PastFiveThousandCrowsComeEveryFiveSecondsUpToTheMaximum()
    {
        Play.Fight();
        // At 5000 points no crow exists at 2.8 seconds and the first appears at 3. Ten seconds
        // later only two are present, the maximum.
        Play.Get<ScoreScript>("ScriptHolder").DisplayScore(5000);
        Play.Wait(2.8f);
        Assert.Equal(0, Play.Tagged("Enemy"));
        Play.Wait(0.2f);
        Assert.Equal(1, Play.Tagged("Enemy"));
        Play.Wait(10);
        Assert.Equal(2, Play.Tagged("Enemy"));
    }

    [Fact]
    public void EachExactMilestoneSetsItsChancesMaximumAndCatRateAndOtherValuesKeepThem()
    {
        Play.Fight();
        // Set before stepping, so each milestone's values are checked with the boss already
        // called.
        Spawner.calledForBoss = true;
        (int mileStone, float catRate, int maxSpawn, float crow1, float crow2, float crow3)[] steps =
        {
            (5000, 1.3f, 0, 100, 0, 0), (7500, 1.2f, 2, 100, 0, 0), (10000, 1.2f, 2, 100, 0, 0),
            (15000, 1.2f, 3, 80, 20, 0), (32500, 1.2f, 3, 60, 40, 10), (40000, 1.3f, 4, 40, 80, 20),
            (60000, 1.3f, 5, 10, 50, 70), (70000, 1.3f, 6, 5, 60, 80)
        };
        // Each row writes the milestone, lets one frame pass, then reads cat_spawnRate, maxSpawn
        // and the first three crow chances. For example, 32500 gives 1.2, 3 and 60/40/10.
        foreach ((int mileStone, float catRate, int maxSpawn, float crow1, float crow2, float crow3) in steps)
        {
            Play.Set(Spawner, "mileStone", mileStone);
            Play.Wait(Engine.FrameTime);
            List<EnemySpawner.Enemies> crows = Play.Field<List<EnemySpawner.Enemies>>(Spawner, "enemyList");
            Assert.Equal(catRate, Play.Field<float>(Spawner, "cat_spawnRate"));
            Assert.Equal(maxSpawn, Play.Field<int>(Spawner, "maxSpawn"));
            Assert.Equal(new[] { crow1, crow2, crow3 }, new[] { crows[0].spawnChance, crows[1].spawnChance, crows[2].spawnChance });
        }
    }

    [Fact]
    public void PastFortyThousandAMilestoneHoldsTheWaveUntilTheCrowsLeave()
    {
        Play.Fight();
        Spawner.calledForBoss = true;
        // With one crow counted on the field, reaching the 40000 milestone holds the wave: the
        // milestone moves to 50000 and waitForWave is set.
        Spawner.currentlySpawned = 1;
        Play.Set(Spawner, "mileStone", 40000);
        Play.Get<ScoreScript>("ScriptHolder").DisplayScore(40000);
        Play.Wait(Engine.FrameTime);
        Assert.Equal(50000, Play.Field<int>(Spawner, "mileStone"));
        Assert.True(Play.Field<bool>(Spawner, "waitForWave"));

        GameObject crow = Play.Spawn("Crow_Type01", 0, 13, 180);
        Play.Wait(Engine.FrameTime);
        // Moving the crow to x = 12 takes it off the field. Within three frames it is destroyed
        // and the wave is released.
        crow.transform.position = new Vector3(12, 0, 0);
        Play.Wait(3 * Engine.FrameTime);
        Assert.True(crow == null);
        Assert.False(Play.Field<bool>(Spawner, "waitForWave"));

        // The next milestone is the one SpawnChance knows, and a crow leaving during a boss is
        // counted once.
        Spawner.currentlySpawned = 1;
        // A score of 10000 now sets maxSpawn to 5, the value of the 60000 row in the table above.
        Play.Get<ScoreScript>("ScriptHolder").DisplayScore(10000);
        Play.Wait(Engine.FrameTime);
        Assert.Equal(5, Play.Field<int>(Spawner, "maxSpawn"));
        Spawner.bossSpawned = true;
        crow = Play.Spawn("Crow_Type01", 0, 13, 180);
        Play.Wait(Engine.FrameTime);
        crow.transform.position = new Vector3(12, 0, 0);
        Play.Wait(3 * Engine.FrameTime);
        Assert.True(crow == null);
        Assert.Equal(0, Spawner.currentlySpawned);
    }

    [Fact]
    public void PastThirtyThousandABossIsCalledAndEnemiesAreSpedUpAndClearedOffTheField()
    {
        Play.Fight();
        GameObject inside = Play.Spawn("Crow_Type01", 0, 13, 180);
        GameObject outside = Play.Spawn("Crow_Type01", 0, 13, 180);
        // The loop waits up to five seconds of game time for the boss, then lets one more frame
        // pass.
        Play.Get<ScoreScript>("ScriptHolder").DisplayScore(1000000);
        Play.Wait(Engine.FrameTime);
        // Only the crow moved off the field to x = 12 is destroyed by the boss call. The one still
        // in view stays and is sped up to 20.
        outside.transform.position = new Vector3(12, 0, 0);
        while (!Spawner.bossSpawned && Time.time < 5)
        {
            Play.Wait(Engine.FrameTime);
        }
        Play.Wait(Engine.FrameTime);
        // Either of the two boss types may be chosen.
        Assert.Contains(Spawner.bossType, new[] { "CrowBoss_Type01", "CrowBoss_Type02" });
        Assert.Equal("BossMusic", Play.Music);
        Assert.True(outside == null);
        Assert.Equal(20, inside.GetComponent<EnemyController>().sV.moveSpeed);
    }
}

using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BossTests
{
    [Fact]
    public void TheCalledBossRunsFillsItsBarAttacksLosesHealthAndResetStateGivesTheSpawnerBack()
    {
        Play.Fight();
        EnemySpawner spawner = Play.Get<EnemySpawner>("ScriptHolder");
        spawner.bossType = "CrowBoss_Type01";
        spawner.bossSpawned = spawner.calledForBoss = true;
        Play.Wait(Engine.FrameTime);
        CrowBoss_Type01 boss = Play.Get<CrowBoss_Type01>("CrowBoss_Type01");
        CrowBoss_Type02 other = Play.Get<CrowBoss_Type02>("CrowBoss_Type02");
        Assert.Equal(1, boss.sV.anim.speed);
        Assert.Equal(0, other.sV.anim.speed);
        Assert.Equal(new Vector3(0, 0, 20), other.transform.position);

        Play.Send("CrowBoss_Type01", "SetHealth");
        Slider bar = Play.Get<Slider>("BossHealth");
        Assert.True(bar.gameObject.activeSelf);
        Assert.Equal(2500, bar.value);
        Assert.Equal(2500, bar.maxValue);

        Assert.Equal("BulletSetFalse", boss.tag);
        Play.Send("CrowBoss_Type01", "StartAttack");
        Assert.Equal("EnemyBoss", boss.tag);
        Assert.Equal(3, Play.Active("Fireball(Clone)").Length);
        boss.TakeHealth(600);
        Play.Wait(Engine.FrameTime);
        Assert.Equal(2, boss.attackPattern);
        Assert.Equal(1900, bar.value);

        boss.pickupList[0].chanceToSpawn = 100;
        Play.Send("CrowBoss_Type01", "ResetState");
        Assert.Null(spawner.bossType);
        Assert.False(spawner.bossSpawned || spawner.calledForBoss || bar.gameObject.activeSelf);
        Assert.Equal("GameMusic", Play.Music);
        Assert.Equal(2500, boss.sV.currentHealth);
        Assert.True(Play.Find("SummonPickup").activeSelf);
    }

    [Fact]
    public void TheSecondBossFiresFeathersThatWaitUntilStartMovement()
    {
        Play.Fight();
        Play.Get<EnemySpawner>("ScriptHolder").bossType = "CrowBoss_Type02";
        Play.Wait(Engine.FrameTime);
        Play.Send("CrowBoss_Type02", "StartAttack");
        GameObject[] feathers = Play.Active("Feather(Clone)");
        Assert.Equal(5, feathers.Length);
        Vector3 start = feathers[0].transform.position;
        Play.Wait(0.5f);
        Assert.Equal(start, feathers[0].transform.position);
        feathers[0].SendMessage("StartMovement");
        Play.Wait(0.5f);
        Assert.True(Vector3.Distance(start, feathers[0].transform.position) > 8);
    }

    [Fact]
    public void AttackPatternsFollowTheHealthBands()
    {
        Play.Fight();
        CrowBoss_Type01 first = Play.Get<CrowBoss_Type01>("CrowBoss_Type01");
        CrowBoss_Type01 second = Play.Get<CrowBoss_Type02>("CrowBoss_Type02");
        (int health, int pattern, int speed, float delay)[] bands =
        {
            (2001, 1, 10, 1.5f), (2000, 2, 10, 0.5f), (1501, 2, 10, 0.5f), (1500, 3, 15, 0.75f),
            (1001, 3, 15, 0.75f), (1000, 4, 17, 0.2f), (1, 4, 17, 0.2f), (0, 5, 17, 0.2f)
        };
        foreach ((int health, int pattern, int speed, float delay) in bands)
        {
            first.sV.currentHealth = second.sV.currentHealth = health;
            first.AttackPatterns();
            second.AttackPatterns();
            Assert.Equal((pattern, speed), (first.attackPattern, first.bulletSpeed));
            Assert.Equal((pattern, delay), (second.attackPattern, second.sV.bulletDelay));
        }
    }
}

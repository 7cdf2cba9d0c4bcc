using UnityEngine;
using Xunit;

public class SummonPickupTests
{
    [Fact]
    public void AnUncollectedSummonGoesAfterTenSecondsAndABossCanDropItAgain()
    {
        Play.Fight();
        CrowBoss_Type01 boss = Play.Get<CrowBoss_Type01>("CrowBoss_Type01");
        boss.pickupList[0].chanceToSpawn = 100;
        boss.SpawnPickup();
        GameObject summon = Play.Find("SummonPickup");

        Play.Wait(9.9f);
        Assert.True(summon.activeSelf);
        Play.Wait(0.2f);
        Assert.False(summon.activeSelf);

        boss.SpawnPickup();
        Assert.True(summon.activeSelf);
    }
}

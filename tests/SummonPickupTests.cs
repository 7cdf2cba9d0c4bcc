using UnityEngine;
using Xunit;

public class SummonPickupTests
{
    [Fact]
    public void TheSummonTakesAnUnobtainedTypeThatTouchingItUnlocks()
    {
        GameObject ship = Play.Fight();
        GameObject summon = Play.Find("SummonPickup");
        summon.transform.position = ship.transform.position;
        summon.SetActive(true);
        Assert.Equal(4, Play.Data.playerTypeUnobtainedID.Count);
        Play.Wait(0.1f);
        Assert.False(summon.activeSelf);
        int type = Play.Data.playerTypeObtainedID[1];
        Assert.InRange(type, 2, 6);
        Assert.DoesNotContain(type, Play.Data.playerTypeUnobtainedID);
        Color shown = Play.Get<SpriteRenderer>("Light").color;
        Color expected = Play.Field<Color[]>(Play.Get<PlayerSelectMenu>("ScriptHolder"), "colourArray")[type - 1];
        Assert.Equal((expected.r, expected.g, expected.b), (shown.r, shown.g, shown.b));
    }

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

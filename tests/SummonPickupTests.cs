/*
 * Checks the summon pickup that unlocks ship types. Touching it moves one unobtained type into the
 * obtained list and tints the scene light with that type's colour from the select menu. A boss's
 * SpawnPickup shows the same summon object, which hides after ten seconds if not collected and can
 * be shown again.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SummonPickupTests
{
    [Fact]
    public void TheSummonTakesAnUnobtainedTypeThatTouchingItUnlocksAndShowsItsColour()
    {
        GameObject ship = Play.Fight();
        Play.Data.playerTypeObtainedID = new List<int> { 1, 2 };
        Play.Data.playerTypeUnobtainedID = new List<int> { 3, 4, 5, 6 };
        GameObject summon = Play.Find("SummonPickup");
        // Placing the summon on the ship collects it within 0.1 seconds, and the new type is added
        // third, after 1 and 2.
        summon.transform.position = ship.transform.position;
        summon.SetActive(true);
        Play.Wait(0.1f);
        Assert.False(summon.activeSelf);
        int type = Play.Data.playerTypeObtainedID[2];
        Assert.InRange(type, 3, 6);
        Assert.DoesNotContain(type, Play.Data.playerTypeUnobtainedID);
        Color shown = Play.Get<SpriteRenderer>("Light").color;
        // colourArray is indexed by type minus one, so type 3 uses entry 2. Only the red, green
        // and blue values are compared.
        Color expected = Play.Field<Color[]>(Play.Get<PlayerSelectMenu>("ScriptHolder"), "colourArray")[type - 1];
        Assert.Equal((expected.r, expected.g, expected.b), (shown.r, shown.g, shown.b));
    }

    [Fact]
    public void AnUncollectedSummonGoesAfterTenSecondsAndABossCanDropItAgain()
    {
        Play.Fight();
        CrowBoss_Type01 boss = Play.Get<CrowBoss_Type01>("CrowBoss_Type01");
        // A chance of 100 makes SpawnPickup show the summon.
        boss.pickupList[0].chanceToSpawn = 100;
        List<int> unobtained = new List<int>(Play.Data.playerTypeUnobtainedID);
        boss.SpawnPickup();
        GameObject summon = Play.Find("SummonPickup");

        Play.Wait(9.9f);
        Assert.True(summon.activeSelf);
        Play.Wait(0.2f);
        Assert.False(summon.activeSelf);
        // Letting it expire leaves both type lists as they were.
        Assert.Equal(unobtained, Play.Data.playerTypeUnobtainedID);
        Assert.Equal(new[] { 1 }, Play.Data.playerTypeObtainedID);

        boss.SpawnPickup();
        Assert.True(summon.activeSelf);
    }
}

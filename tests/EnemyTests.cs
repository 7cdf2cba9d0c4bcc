using UnityEngine;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void ACrowComesAtTheTopFiresFlashesWhenHitDiesWithScoreAndADropThenRespawns()
    {
        Play.Fight();
        GameObject crow = Play.Spawn("Crow_Type01", 0, 13, 180);
        EnemyController enemy = crow.GetComponent<EnemyController>();
        enemy.pickupList[0].chanceToSpawn = 100;
        Play.Wait(Engine.FrameTime);
        Assert.InRange(crow.transform.position.x, -5, 4);
        GameObject fireball = Play.Active("Fireball(Clone)")[0];
        Assert.Equal(13 - 0.6f, fireball.transform.position.z, 2);
        Play.Wait(1);
        Assert.Equal(13 - 7, crow.transform.position.z, 0);

        enemy.TakeHealth(3);
        Play.Wait(Engine.FrameTime);
        Assert.Equal(0, enemy.sV.eModel.GetComponent<SpriteRenderer>().color.g);
        Play.Wait(0.15f);
        Assert.Equal(255, enemy.sV.eModel.GetComponent<SpriteRenderer>().color.g);

        enemy.TakeHealth(3);
        Assert.Equal("600", Play.Score);
        Assert.Equal("600", enemy.sV.scoreDisplayText.text);
        Assert.True(enemy.sV.scoreDisplayText.enabled);
        Assert.False(enemy.sV.eModel.activeSelf);
        Assert.Single(Play.Active("ExtraHealth(Clone)"));
        Play.Wait(1.2f);
        Assert.Equal(13, crow.transform.position.z, 0);
        Assert.True(enemy.sV.eModel.activeSelf);
        Assert.Equal(6, enemy.sV.currentHealth);
    }

    [Fact]
    public void ACrowResetOverAndOverKeepsOneFiringLoop()
    {
        // The ship is tagged as the 8 and 9 keys tag it, so no stray fireball hits it.
        Play.Fight().tag = "EnemyReset";
        GameObject crow = Play.Spawn("Crow_Type01", 0, 13, 180);
        Play.Wait(Engine.FrameTime);
        for (int i = 0; i < 3; i++)
        {
            crow.transform.position = new Vector3(0, 0, -15);
            Play.Wait(0.1f);
        }
        crow.GetComponent<EnemyController>().sV.moveSpeed = 0;
        crow.transform.position = new Vector3(0, 0, -8);
        Play.Wait(3.05f);
        Assert.Single(Play.Active("Fireball(Clone)"), fireball => fireball.transform.position.z > -13);
    }

    [Fact]
    public void CrowsTwoAndThreeSlideTowardTheirSides()
    {
        Play.Fight();
        Crow_Type02 second = Play.Spawn("Crow_Type02", 0, 13, 180).GetComponent<Crow_Type02>();
        Crow_Type02 third = Play.Spawn("Crow_Type03", 0, 13, 180).GetComponent<Crow_Type02>();
        second.minFlightTime = second.maxFlightTime = third.minFlightTime = third.maxFlightTime = 1;
        Play.Wait(1.1f);
        foreach (Crow_Type02 crow in new[] { second, third })
        {
            Assert.Equal(1, crow.pathPart);
            Vector3 side = crow.pathRoot >= 6 ? crow.rightPath : crow.leftPath;
            float before = Vector3.Distance(crow.transform.position, side);
            Play.Wait(0.3f);
            Assert.True(Vector3.Distance(crow.transform.position, side) < before);
        }
        Assert.Equal(-12, third.rightPath.z);
        Assert.Equal(7, second.leftPath.z);
    }

    [Fact]
    public void TouchingTheShipCostsALifeAndEnemyResetRespawnsACrowAndPoolsACat()
    {
        Play.Fight();
        GameObject cat = Play.Spawn("Cat_Type02", 6, 1, 180);
        Play.Wait(0.1f);
        Assert.Equal(2, Play.Icons);
        Assert.False(cat.activeSelf);

        GameObject crow = Play.Spawn("Crow_Type01", 0, 13, 180);
        cat = Play.Spawn("Cat_Type01", -8, -12, 180);
        Play.Wait(Engine.FrameTime);
        crow.transform.position = new Vector3(-4, 0, -12);
        Play.Wait(0.3f);
        Assert.InRange(crow.transform.position.z, 12, 13);
        Assert.False(cat.activeSelf);

        cat = Play.Spawn("Cat_Type01", -8, 5, 180);
        Play.Wait(Engine.FrameTime);
        cat.GetComponent<EnemyController>().TakeHealth(6);
        Assert.Equal("500", Play.Score);
        Play.Wait(1.2f);
        Assert.False(cat.activeSelf);
        Assert.True(cat != null);
    }
}

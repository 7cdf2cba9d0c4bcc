using UnityEngine;
using Xunit;

public class PickupTests
{
    [Fact]
    public void CollectingAPickupAddsScoreAndItsEffectWithoutStacking()
    {
        GameObject ship = Play.Fight();
        Remake_PlayerAttackController attack = ship.GetComponent<Remake_PlayerAttackController>();
        ship.GetComponent<PlayerController>().TakeHealth(1);
        Play.Wait(2.1f);
        GameObject health = Play.Spawn("ExtraHealth", 6, 1);
        Play.Wait(0.1f);
        Assert.Equal(3, Play.Icons);
        Assert.Equal("100", Play.Score);
        Play.Wait(1.2f);
        Assert.True(health == null);

        Play.Spawn("RapidFire", 6, 1);
        Play.Wait(0.1f);
        Assert.Equal(0.2f, attack.fireRate);
        Play.Spawn("BonusDamage", 6, 1);
        Play.Wait(0.1f);
        Assert.Equal("PlayerBullet", attack.objectPooling.objectToMake.name);
        Play.Wait(5);
        Assert.Equal(0.5f, attack.fireRate);
        Play.Spawn("BonusDamage", 6, 1);
        Play.Wait(0.1f);
        Assert.Equal("PlayerBullet_Strong", attack.objectPooling.objectToMake.name);
        Assert.Equal("400", Play.Score);
        Play.Wait(7);
        Assert.Equal("PlayerBullet", attack.objectPooling.objectToMake.name);
    }

    [Fact]
    public void AnUncollectedPickupBlinksAndGoesAfterItsDuration()
    {
        Play.Fight();
        GameObject pickup = Play.Spawn("RapidFire", -8, 5);
        GameObject model = Play.Field<GameObject>(pickup.GetComponent<PickupController>(), "pickupModel");
        Play.Wait(6.1f);
        Assert.False(model.activeSelf);
        Play.Wait(0.2f);
        Assert.True(model.activeSelf);
        Play.Wait(1.8f);
        Assert.True(pickup == null);
    }
}

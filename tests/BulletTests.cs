using System.Linq;
using UnityEngine;
using Xunit;

public class BulletTests
{
    [Fact]
    public void ABulletGroupStaysWhileOneBulletFliesAndComesBackWhole()
    {
        Remake_PlayerAttackController attack = Play.Fight().GetComponent<Remake_PlayerAttackController>();
        attack.SpecialAttack_Two();
        Play.Wait(0.6f);
        attack.ResetAttack();
        GameObject group = Play.Active("PlayerBullet_Type01(Clone)")[0];
        Transform[] bullets = Engine.Objects.Where(go => go.transform.parent == group.transform).Select(go => go.transform).ToArray();

        bullets[2].gameObject.SetActive(false);
        Play.Wait(0.1f);
        Assert.True(group.activeSelf);
        Assert.True(bullets[0].gameObject.activeSelf);

        bullets[0].gameObject.SetActive(false);
        bullets[1].gameObject.SetActive(false);
        Play.Wait(0.02f);
        Assert.False(group.activeSelf);
        Assert.All(bullets, b => Assert.True(b.gameObject.activeSelf));
        Assert.Equal(group.transform.position.x - 0.6f, bullets[1].position.x, 3);
    }

    [Fact]
    public void PlayerBulletsHurtEnemiesAndBossesPassTheDeadAndEnemyBulletsHurtTheShip()
    {
        Play.Fight();
        Play.Spawn("Fireball", 6, 3, 180);
        Play.Wait(0.3f);
        Assert.Equal(2, Play.Icons);

        EnemyController cat = Play.Spawn("Cat_Type01", -8, 5, 180).GetComponent<EnemyController>();
        Play.Wait(Engine.FrameTime);
        GameObject shot = Play.Spawn("PlayerBullet", -8, cat.transform.position.z - 1.5f);
        Play.Wait(0.1f);
        Assert.Equal(3, cat.sV.currentHealth);
        Assert.False(shot.activeSelf);

        cat.TakeHealth(3);
        shot = Play.Spawn("PlayerBullet", -8, cat.transform.position.z - 1.5f);
        Play.Wait(0.2f);
        Assert.True(shot.activeSelf);
        Play.Wait(2);
        Assert.False(shot.activeSelf);

        CrowBoss_Type01 boss = Play.Get<CrowBoss_Type01>("CrowBoss_Type01");
        Play.Spawn("PlayerBullet", 0, 17);
        Play.Wait(0.2f);
        Assert.Equal(2500, boss.sV.currentHealth);
        Play.Send("CrowBoss_Type01", "StartAttack");
        Play.Spawn("PlayerBullet", 0, 17);
        Play.Wait(0.2f);
        Assert.Equal(2490, boss.sV.currentHealth);
    }

    [Fact]
    public void APoolReusesByPrefabNameGrowsWhenEmptyAndGivesNullWithoutGrowth()
    {
        Play.Fight();
        ObjectPooling pool = Play.Get<ObjectPooling>("EnemyBulletPool");
        GameObject first = pool.GetPoolObject();
        Assert.Equal("Fireball(Clone)", first.name);
        Assert.Same(first, pool.GetPoolObject());

        pool.objectPoolList.ForEach(go => go.SetActive(true));
        GameObject grown = pool.GetPoolObject();
        Assert.Equal(21, pool.objectPoolList.Count);
        Assert.True(grown.activeSelf);
        Assert.Equal("Feather(Clone)", pool.GetPoolObject(Play.Find("Feather")).name);

        pool.Growth = false;
        Assert.Null(pool.GetPoolObject());
    }
}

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
}

/// <summary>
/// Bullet and flare kinds; each value is the index into an attack controller's bulletTypeArray.
/// </summary>
public enum bullet
{
    playerBullet,
    playerBullet_Strong,
    playerBullet_Type01,
    playerBullet_Type02,
    playerBullet_Type03,
    playerBullet_Type04,
    playerBullet_Type05,
    playerBullet_Type06,
    missileFlare,
    missileFlare_Type03,
    missileFlare_Type04,
    missileFlare_Type05
}

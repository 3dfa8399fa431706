/// <summary>
/// On impact, tells the firing turret that a bullet is gone.
/// </summary>
public class BulletTracker : AmmunitionTracker {

	protected override void DestroyAmmunition() {
		turretActions.DestroyBullet();
	}
}

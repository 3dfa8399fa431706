/// <summary>
/// On impact, tells the firing turret that a missile is gone.
/// </summary>
public class MissileTracker : AmmunitionTracker {

	protected override void DestroyAmmunition() {
		turretActions.DestroyMissile();
	}
}

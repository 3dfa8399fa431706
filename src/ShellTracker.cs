/// <summary>
/// On impact, tells the firing turret that a shell is gone.
/// </summary>
public class ShellTracker : AmmunitionTracker {

	protected override void DestroyAmmunition() {
		turretActions.DestroyShell();
	}
}

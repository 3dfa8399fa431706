/*
 * Destroys a fired projectile on its first collision with anything not named as set by Init, then
 * lets the subclass notify the turret it came from.
 */
using UnityEngine;

public abstract class AmmunitionTracker : MonoBehaviour {
	
	protected TurretActions turretActions;
	private string parentName;

	public void Init(TurretActions turretActions, string parentName) {
		this.turretActions = turretActions;
		this.parentName = parentName;
	}

	public void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.name.Equals(parentName)) {
			return;
		}

		Destroy (gameObject);

		DestroyAmmunition();
	}

	protected abstract void DestroyAmmunition();

}

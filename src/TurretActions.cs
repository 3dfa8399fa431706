using UnityEngine;

/// <summary>
/// Base of the player's and the enemies' turrets: fires rounds within the tank's limits and counts them.
/// </summary>
public abstract class TurretActions : MonoBehaviour {

	public float agility;
	public FXSoundManager turretTurnSound;

	public int maxNumOfBulletsAlive;
	public int maxNumOfShellsAlive;
	public int maxNumOfMissilesAvailable;

	public GameObject bulletPrefab;
	public GameObject shellPrefab;
	public GameObject missilePrefab;
	public Transform fireTransform;
	public float launchSpeed = 50f;

	protected int numOfBulletsAlive;
	protected int numOfShellsAlive;
	protected int numOfMissilesAlive;
	protected int numOfMissilesUtilized;

	protected void FireBullet(string roundName) {
		Fire(bulletPrefab, roundName);
		numOfBulletsAlive++;
	}

	protected void FireShell(string roundName) {
		Fire(shellPrefab, roundName);
		numOfShellsAlive++;
	}

	protected void FireMissile(string roundName) {
		Fire(missilePrefab, roundName);
		numOfMissilesAlive++;
		numOfMissilesUtilized++;
	}

	/// <summary>
	/// Called by the round's tracker once the round is gone, to free its slot.
	/// </summary>
	public void DestroyBullet() {
		numOfBulletsAlive--;
	}

	public void DestroyShell() {
		numOfShellsAlive--;
	}

	public void DestroyMissile() {
		numOfMissilesAlive--;
	}

	/// <summary>
	/// The round leaves the muzzle along its forward, named after its tank followed by roundName (for
	/// example LeopardTank + EnemyShell), and its tracker ignores that tank.
	/// </summary>
	private void Fire(GameObject prefab, string roundName) {
		string tankName = transform.root.name;
		GameObject round = (GameObject)Instantiate(prefab, fireTransform.position, fireTransform.rotation);
		round.name = tankName + roundName;
		round.GetComponent<Rigidbody>().velocity = fireTransform.forward * launchSpeed;
		round.GetComponent<AmmunitionTracker>().Init(this, tankName);
	}
}

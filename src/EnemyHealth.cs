/*
 * Gives an enemy tank health that player ammunition reduces. OnCollisionEnter maps player bullet,
 * shell and missile names to their damage and score, and CollisionDetected applies them. Die stops
 * and disables the NavMeshAgent, the turret and tank AI and this component. It also freezes
 * rotation, raises the static dead count and schedules the win screen when that count equals
 * totalNumOfEnemies. Start makes that target unreachable outside the Objective1 level. A collision
 * with anything named Tank sends the agent 30 units backwards.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{	
	public FXSoundManager bulletHitSound;
	public FXSoundManager shellHitSound;
	public FXSoundManager missileHitSound;
	public FXSoundManager explosionSound;

	public float armourStrength;
	public int totalNumOfEnemies;

	public float currentHealth;

	public ParticleSystem smokeEffect;
	private bool isDead;

	public Transform hitEffect;
	public Transform explosionEffect;

	private NavMeshAgent nav;

	public int scoreValue = 1000;

	/// <summary>
	/// Static and shared by the enemies of one battle, reset as they wake, and counted separately from
	/// EnemyEntityHealth's total.
	/// </summary>
	public static int totalNumOfDeadEnemies = 0;

	void Awake () {
		totalNumOfDeadEnemies = 0;
		nav = GetComponent <NavMeshAgent>();
		// Set in Awake, so the armourStrength value must already be assigned in the inspector. For
		// example, armourStrength 2 with a constant of 100 gives 200 health.
		currentHealth = armourStrength * Constants.GENERIC_STARTING_HEALTH;
	}

	void Start() {
		if(!Application.loadedLevelName.Equals("Objective1")) {
			// The dead count starts at 0 and only rises, so it never equals -1 and no win screen
			// loads in other levels.
			totalNumOfEnemies = -1;
		}
	}

	void TakeDamage(float amount, int score)
	{
		if(isDead) {
			return;
		}

		// Score is earned per hit, and Die adds scoreValue on top.
		ScoreManager.score += score;

		currentHealth -= amount;

		if(currentHealth <= 0f && !isDead)
		{
			Die();		
		}
	}

	void ShowHitEffect(Vector3 hitPoint) {
		if(isDead) {
			return;
		}
 
		hitEffect.transform.position = hitPoint;

		ParticleSystem[] effects = hitEffect.GetComponentsInChildren<ParticleSystem>();
		
		foreach (ParticleSystem effect in effects) {
			effect.Clear();
			effect.Play();
		}
	}

	void LoadGameOverScreen() {
		GameOverScreen.userWon = true;
		Application.LoadLevel("GameOverMenu");
	}

	void Die() {
		isDead = true;

		// Halts the agent's current path before the agent itself is disabled below.
		nav.Stop();

		explosionSound.PlaySound();

		explosionEffect.transform.position = transform.position;

		ParticleSystem[] effects = explosionEffect.GetComponentsInChildren<ParticleSystem>();

		foreach (ParticleSystem effect in effects) {
			effect.Clear();
			effect.Play();
		}

		ScoreManager.score += scoreValue;

		totalNumOfDeadEnemies++;

		if(totalNumOfDeadEnemies == totalNumOfEnemies) {
			Invoke("LoadGameOverScreen", 3f); //show in 3 seconds
		}


		nav.enabled = false;

		// An EnemyTurretActions component is required here, since the result is used without a
		// null check. EnemyTankActions is optional.
		gameObject.GetComponentInChildren<EnemyTurretActions>().enabled = false;

		if(gameObject.GetComponentInChildren<EnemyTankActions>()!=null) {
			gameObject.GetComponentInChildren<EnemyTankActions>().enabled = false;
		}

		gameObject.GetComponentInChildren<EnemyHealth>().enabled = false;

		// Keeps physics from spinning the wreck while it waits to be destroyed.
		gameObject.GetComponent<Rigidbody>().freezeRotation=true;
		
		smokeEffect.transform.position = transform.position;

		smokeEffect.Clear();
		smokeEffect.loop = true;
		smokeEffect.Play();

		// The 10-second delay leaves the object alive for the 3-second Invoke above and for the
		// smoke.
		Destroy (gameObject, 10f);
	}

	public void OnCollisionEnter(Collision collision) {
		
		if(collision.collider.gameObject.name.Contains("PlayerBullet")) {
			bulletHitSound.PlaySound();
			CollisionDetected(collision, PlayerTurretActions.BULLET_DAMAGE, PlayerTurretActions.BULLET_SCORE);
		}
		else if(collision.collider.gameObject.name.Contains("PlayerShell")) {
			shellHitSound.PlaySound();
			CollisionDetected(collision, PlayerTurretActions.SHELL_DAMAGE, PlayerTurretActions.SHELL_SCORE);
		}
		else if(collision.collider.gameObject.name.Contains("PlayerMissile")) {
			missileHitSound.PlaySound();
			CollisionDetected(collision, PlayerTurretActions.MISSILE_DAMAGE, PlayerTurretActions.MISSILE_SCORE);
		}
		else if(collision.gameObject.name.Contains("Tank")) {

			Debug.Log ("Moving back since collided with tank");
			// The point is 30 units behind the current facing. For example, from the origin facing
			// +z the target is (0,0,-30).
			Vector3 backPos = transform.position - (transform.forward*30f);
			nav.SetDestination(backPos);
		}
	}

	/// <summary>
	/// Damage is applied once per collision, but the hit effect is shown for each contact point.
	/// </summary>
	void CollisionDetected(Collision collision, float damage, int score) {
		TakeDamage(damage, score);
		
		foreach (ContactPoint contact in collision.contacts) {
			ShowHitEffect(contact.point);
		}
	}

	public bool GetIsDead() {
		return isDead;
	}
}

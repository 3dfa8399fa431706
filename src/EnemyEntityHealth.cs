/*
 * Gives an enemy object health that only player ammunition can reduce. OnCollisionEnter matches
 * the other collider's name against the player bullet, shell and missile keys. It acts only while
 * the player is within minRequiredDistance, playing that hit sound and passing the ammo's damage
 * and score to CollisionDetected. CollisionDetected applies the damage once, then shows the hit
 * effect at every contact point. Die runs once and raises the static dead count. When that count
 * equals totalNumOfEntities, it schedules the game-over screen as a win. Ten seconds later it
 * destroys the object.
 */
using UnityEngine;

public class EnemyEntityHealth : MonoBehaviour {

	public FXSoundManager bulletHitSound;
	public FXSoundManager shellHitSound;
	public FXSoundManager missileHitSound;
	public FXSoundManager explosionSound;

	public float startingHealth;
	public int totalNumOfEntities;

	public float currentHealth;

	public ParticleSystem smokeEffect;
	private bool isDead;
	private GameObject player;

	public Transform hitEffect;
	public Transform explosionEffect;

	public int scoreValue = 1000;

	public GameObject destroyImmediateObj;
	public GameObject destroyLaterObj;

	public float minRequiredDistance;
	/// <summary>
	/// Static, so one count is shared by every instance of one battle; reset as they wake.
	/// </summary>
	public static int totalNumOfDeadEntities = 0;

	void Awake() {
		totalNumOfDeadEntities = 0;
	}

	void Start() {
		// The Player-tagged object found here is dereferenced on every player-ammo collision, so
		// the scene needs one.
		player = GameObject.FindGameObjectWithTag("Player");
		currentHealth = startingHealth;
	}

	/// <summary>
	/// Hit score is added on every hit, not only the fatal one. For example, with health 100 and
	/// damage 40, the hits leave 60, then 20, then -20; the third hit also calls Die, which adds
	/// scoreValue.
	/// </summary>
	void TakeDamage(float amount, int score) {
		if(isDead) {
			return;
		}

		ScoreManager.score += score;

		currentHealth -= amount;

		if(currentHealth <= 0f && !isDead) {
			Die();		
		}
	}

	/// <summary>
	/// Every contact moves the same shared hitEffect transform and restarts its particles. With
	/// several contacts, only the last contact point's effect remains visible.
	/// </summary>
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

		explosionSound.PlaySound();

		explosionEffect.transform.position = transform.position;

		ParticleSystem[] effects = explosionEffect.GetComponentsInChildren<ParticleSystem>();

		foreach (ParticleSystem effect in effects) {
			effect.Clear();
			effect.Play();
		}

		ScoreManager.score += scoreValue;

		totalNumOfDeadEntities++;

		if(totalNumOfDeadEntities == totalNumOfEntities) {
			// Invoke looks the method up by name, so renaming LoadGameOverScreen silently breaks
			// the win screen. The 10-second delayed destroy below keeps this object alive past the
			// 3-second call.
			Invoke("LoadGameOverScreen", 3f); //show in 3 seconds
		}

		// The isDead checks in TakeDamage and ShowHitEffect also stop later hits from adding score
		// or effects.
		gameObject.GetComponentInChildren<EnemyEntityHealth>().enabled = false;

		smokeEffect.transform.position = transform.position;

		smokeEffect.Clear();
		// Looping keeps the smoke emitting over the wreck until it is stopped or destroyed.
		smokeEffect.loop = true;
		smokeEffect.Play();
		
		// Both objects are optional. The later one is timed to go with the 10-second destroy of
		// this object.
		if(destroyImmediateObj != null) {
			Destroy(destroyImmediateObj);
		}

		if(destroyLaterObj != null) {
			Destroy(destroyLaterObj, 10f);
		}

		Destroy(gameObject, 10f);
	}

	public void OnCollisionEnter(Collision collision) {

		// Contains, not Equals, so instance names such as clone names still match.
		if(collision.collider.gameObject.name.Contains("PlayerBullet")) {
			// Hits from farther away are ignored entirely: no sound, damage or score. For example,
			// with minRequiredDistance 50 and the player 60 units away, nothing happens.
			bool close = Vector3.Distance(transform.position, player.transform.position) <= minRequiredDistance;
			if(close) {
				bulletHitSound.PlaySound();
				CollisionDetected(collision, PlayerTurretActions.BULLET_DAMAGE, PlayerTurretActions.BULLET_SCORE);
			}
		}
		else if(collision.collider.gameObject.name.Contains("PlayerShell")) {
			bool close = Vector3.Distance(transform.position, player.transform.position) <= minRequiredDistance;
			if(close) {
				shellHitSound.PlaySound();
				CollisionDetected(collision, PlayerTurretActions.SHELL_DAMAGE, PlayerTurretActions.SHELL_SCORE);
			}
		}
		else if(collision.collider.gameObject.name.Contains("PlayerMissile")) {
			bool close = Vector3.Distance(transform.position, player.transform.position) <= minRequiredDistance;

			if(close) {
				missileHitSound.PlaySound();
				CollisionDetected(collision, PlayerTurretActions.MISSILE_DAMAGE, PlayerTurretActions.MISSILE_SCORE);
			}
		}
	}

	void CollisionDetected(Collision collision, float damage, int score) {

		TakeDamage(damage, score);

		foreach (ContactPoint contact in collision.contacts) {
			ShowHitEffect(contact.point);
		}
	}

	/// <summary>
	/// Read by other components to tell whether this enemy has been destroyed.
	/// </summary>
	public bool GetIsDead() {
		return isDead;
	}
}

/*
 * Gives scenery health that player bullets, shells and missiles reduce until it explodes.
 * OnCollisionEnter moves the matching hit sound to this object and plays it, then passes that
 * ammo's damage to CollisionDetected. CollisionDetected applies the damage once and shows the hit
 * effect at each contact point. Die runs once and plays the explosion and smoke. Ten seconds later
 * it destroys the object. It counts no dead total and uses no distance check.
 */
using UnityEngine;

public class PassiveExplodableEntity : MonoBehaviour {

	public FXSoundManager bulletHitSound;
	public FXSoundManager shellHitSound;
	public FXSoundManager missileHitSound;
	public FXSoundManager explosionSound;
	
	public float startingHealth;

	public float currentHealth;

	public ParticleSystem smokeEffect;
	private bool isDead;

	public Transform hitEffect;
	public Transform explosionEffect;

	void Awake () {
		// Health is filled in Awake from the inspector value.
		currentHealth = startingHealth;
	}

	void TakeDamage(float amount, int score) {

		if(isDead) {
			return;
		}

		// For example, startingHealth 50 and a hit of 60 give -10, which reaches Die.
		currentHealth -= amount;
		
		if(currentHealth <= 0f && !isDead) {
			Die();		
		}
	}

	/// <summary>
	/// One shared hitEffect is moved to each contact in turn, so with several contacts it ends at
	/// the last one.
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

	void Die() {
		isDead = true;

		explosionSound.PlaySound();

		// The explosion and smoke are played where their transforms already are; this code does
		// not move them to this object.
		ParticleSystem[] effects = explosionEffect.GetComponentsInChildren<ParticleSystem>();

		foreach (ParticleSystem effect in effects) {
			effect.Clear();
			effect.Play();
		}

		// Together with isDead, this keeps the exploded object from reacting as a live target.
		gameObject.GetComponentInChildren<PassiveExplodableEntity>().enabled = false;

		smokeEffect.Clear();
		smokeEffect.loop = true;
		smokeEffect.Play();

		Destroy (gameObject, 10f);
	}
	
	public void OnCollisionEnter(Collision collision) {
		
		if(collision.collider.gameObject.name.Contains("PlayerBullet")) {
			// Moving the sound source first makes the hit sound play from this object's position.
			bulletHitSound.transform.position = transform.position;
			bulletHitSound.PlaySound();
			CollisionDetected(collision, PlayerTurretActions.BULLET_DAMAGE, PlayerTurretActions.BULLET_SCORE);
		}
		else if(collision.collider.gameObject.name.Contains("PlayerShell")) {
			shellHitSound.transform.position = transform.position;
			shellHitSound.PlaySound();
			CollisionDetected(collision, PlayerTurretActions.SHELL_DAMAGE, PlayerTurretActions.SHELL_SCORE);
		}
		else if(collision.collider.gameObject.name.Contains("PlayerMissile")) {
			missileHitSound.transform.position = transform.position;
			missileHitSound.PlaySound();
			CollisionDetected(collision, PlayerTurretActions.MISSILE_DAMAGE, PlayerTurretActions.MISSILE_SCORE);
		}
	}
	
	/// <summary>
	/// Damage is applied once per collision, while the hit effect is shown for each contact point.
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

/*
 * Makes indestructible scenery react to player ammunition. On a player bullet, shell or missile
 * hit, it plays the matching sound from its own position and shows hit particles at each contact
 * point, but it has no health and never dies.
 */
using UnityEngine;

public class PassiveNonExplodableEntity : MonoBehaviour {

	public FXSoundManager bulletHitSound;
	public FXSoundManager shellHitSound;
	public FXSoundManager missileHitSound;
	
	public Transform hitEffect;

	/// <summary>
	/// The same hitEffect is moved and restarted for every contact, so only the last contact's
	/// particles stay visible.
	/// </summary>
	void ShowHitEffect(Vector3 hitPoint) {
		hitEffect.transform.position = hitPoint;
		
		ParticleSystem[] effects = hitEffect.GetComponentsInChildren<ParticleSystem>();
		
		foreach (ParticleSystem effect in effects) {
			effect.Clear();
			effect.Play();
		}
	}

	/// <summary>
	/// Names are tested with Contains in bullet, shell, missile order, and only the first match
	/// acts.
	/// </summary>
	public void OnCollisionEnter(Collision collision) {
		
		if(collision.collider.gameObject.name.Contains("PlayerBullet")) {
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
	/// Only the hit effect is shown; the damage and score passed in change nothing here.
	/// </summary>
	void CollisionDetected(Collision collision, float damage, int score) {
		
		foreach (ContactPoint contact in collision.contacts) {
			ShowHitEffect(contact.point);
		}
	}
}

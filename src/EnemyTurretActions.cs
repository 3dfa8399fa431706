/*
 * Runs an enemy turret's random behaviour on top of TurretActions, which supplies agility, the
 * ammo counters and the fire methods. A countdown timer picks the next action when it expires. One
 * in turnActionProbability times it starts a timed turn toward the player. Otherwise it poses and,
 * one in attackActionProbability times, attacks. Between expiries, a turning turret eases its
 * rotation toward the player each frame. Attack picks missile, shell or bullet with equal odds and
 * fires only within that ammo's limits.
 */
using UnityEngine;

public class EnemyTurretActions : TurretActions {
	
	public int turnActionProbability;
	public int attackActionProbability;

	public float minPoseActionTimer;
	public float maxPoseActionTimer;
	public float minTurnActionTimer;
	public float maxTurnActionTimer;
	
	private Transform player;
	private PlayerHealth playerHealth;

	private float currentActionTimer;
	private float turnSpeed;

	private bool isTurning;

	void Start() {
		GameObject p = GameObject.FindGameObjectWithTag("Player");

		player = p.transform;
		playerHealth = p.GetComponent<PlayerHealth>();

		turnSpeed = agility * Constants.GENERIC_TURRET_ANGULAR_SPEED;

		Pose();
	}
	
	
	void Update() {
		if(playerHealth.currentHealth <= 0f) {
			Pose();
		}
		else {
			currentActionTimer -= Time.deltaTime;
			
			if(currentActionTimer <= 0) {
				
				// Turning ends at every expiry and only resumes if Turn is chosen again.
				isTurning = false;
				
				int random = Random.Range(0, turnActionProbability);
				if (random == 1) {
					Turn();
				}
				else {
					Pose();
					random = Random.Range(0, attackActionProbability);
					if(random == 1) {
						Attack();
					}
				}
			}
			else {
				if(isTurning) {
					// Aims from the turret to the player, including any height difference.
					Vector3 lookRotation = player.transform.position - transform.position;
					
					Quaternion quatRotation = Quaternion.LookRotation(lookRotation);
					
					// Each frame covers this fraction of the remaining angle, so the turn slows as
					// it closes in. For example, turnSpeed 2 at 60 frames per second gives about
					// 0.033.
					float lerpValue = turnSpeed * Time.deltaTime;
					
					transform.rotation = Quaternion.Lerp(transform.rotation, quatRotation, lerpValue);
				}
			}
		}
	}
	
	
	private void Turn() {
		currentActionTimer = Random.Range(minTurnActionTimer, maxTurnActionTimer);
		
		isTurning = true;
	}
	
	private void Pose() {
		currentActionTimer = Random.Range(minPoseActionTimer, maxPoseActionTimer);
	}

	private void Attack() {
		// Gives 0, 1 or 2: 1 is a missile, 2 a shell and 0 a bullet.
		int random = Random.Range (0, 3);

		if(random == 1) { // missile
			// A missile fires only when none is in flight and the total fired is below the maximum
			// available.
			if(numOfMissilesAlive == 0 &&  numOfMissilesUtilized < maxNumOfMissilesAvailable) {
				FireMissile("EnemyMissile");
			}
		}
		else if(random == 2) { // shell
			if(numOfShellsAlive < maxNumOfShellsAlive) {
				FireShell("EnemyShell");
			}
		}
		else { //bullet
			if(numOfBulletsAlive < maxNumOfBulletsAlive) {
				FireBullet("EnemyBullet");
			}
		}
	}

}

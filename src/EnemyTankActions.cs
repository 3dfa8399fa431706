/*
 * Drives an enemy tank's NavMeshAgent, found two parents up, with a random move or pause loop.
 * When the timer runs out, Update picks Move or Pose. Move either heads for the player or drives
 * 30 units ahead, and Pose stops the agent. Once the player's health is gone, Update calls Pose
 * every frame.
 */
using UnityEngine;

public class EnemyTankActions : MonoBehaviour {

	public float agility;
	public int moveActionProbability;
	public int moveInEnemyDirProbability;
	
	public float minPoseActionTimer;
	public float maxPoseActionTimer;
	public float minMoveActionTimer;
	public float maxMoveActionTimer;
	
	private Transform player;
	private NavMeshAgent nav;
	private PlayerHealth playerHealth;
	
	private float currentActionTimer;
	
	void Start() {
		GameObject p = GameObject.FindGameObjectWithTag("Player");

		player = p.transform;
		playerHealth = p.GetComponent<PlayerHealth>();

		nav = transform.parent.parent.GetComponent<NavMeshAgent> ();
		
		// Both speeds scale with agility. For example, agility 2 doubles the generic tank speed
		// and turn rate.
		nav.speed = agility * Constants.GENERIC_TANK_MOVEMENT_SPEED;
		nav.angularSpeed = agility * Constants.GENERIC_TANK_ANGULAR_SPEED;

		Move();
	}
	
	
	void Update() {

		if(playerHealth.currentHealth <= 0f) {
			Pose();
		}
		else {
			currentActionTimer -= Time.deltaTime;
			
			if(currentActionTimer <= 0) {
				// The integer Range excludes its upper bound, so Move has a 1-in-p chance. For
				// example, p 4 gives values 0 to 3 and a 25% chance; p 1 or less never yields 1,
				// so the tank only poses.
				int random = Random.Range(0, moveActionProbability);
				if(random==1) {
					Move();
				}
				else {
					Pose();
				}
			}
		}
	}
	
	private void Move() {
		currentActionTimer = Random.Range(minMoveActionTimer, maxMoveActionTimer);
		nav.Resume();
		
		int random = Random.Range(0, moveInEnemyDirProbability);
		if(random == 1) {
			nav.SetDestination(player.position);
		}
		else {
			// A point 30 units ahead along the tank's own forward axis.
			Vector3 destination = transform.parent.parent.position + transform.parent.parent.forward * 30f;
			nav.SetDestination (destination);
		}
	}
	
	private void Pose() {
		currentActionTimer = Random.Range(minPoseActionTimer, maxPoseActionTimer);
		
		nav.Stop(true);
	}
}

/*
 * Tracks the player tank's health and reacts to enemy projectiles. OnCollisionEnter sorts the
 * collider by its name (EnemyBullet, EnemyShell or EnemyMissile), plays the matching sound, and
 * looks up damage from the name's tank-type prefix. TakeDamage then lowers health and the HUD
 * slider. At zero or below, Die plays the explosion, disables the HUD and turret scripts, marks
 * the round lost for GameOverScreen and loads the game-over scene three seconds later. After that,
 * isDead makes further damage and hit effects do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour {
	/// <summary>
	/// Multiplier on GENERIC_STARTING_HEALTH, so 1.5 gives 150 health; zero means the first hit
	/// kills.
	/// </summary>
	public float armourStrength;

	public FXSoundManager bulletHitSound;
	public FXSoundManager shellHitSound;
	public FXSoundManager missileHitSound;
	public FXSoundManager explosionSound;
    /// <summary>
    /// Set in Awake, which overwrites any value given in the Inspector.
    /// </summary>
    public float currentHealth;
	
	private Slider healthSlider;
	private PlayerHUDActions playerHUDActions;
	public PlayerTurretActions playerTurretActions;
	/// <summary>
	/// Set once in Die and never cleared here; it guards TakeDamage and ShowHitEffect.
	/// </summary>
	private bool isDead;
	
	public Transform hitEffect;
	public Transform explosionEffect;

    #region Unity functions

    void Awake(){
		// Needs objects tagged HealthSlider and HUDCanvas at Awake; with a tag missing,
		// FindGameObjectWithTag returns null and the chained GetComponent call throws.
		healthSlider = GameObject.FindGameObjectWithTag("HealthSlider").GetComponent<Slider>();
		playerHUDActions = GameObject.FindGameObjectWithTag("HUDCanvas").GetComponent<PlayerHUDActions>();
		
		// update our starting health and our health slider
		currentHealth = Constants.GENERIC_STARTING_HEALTH * armourStrength;
		// The slider's maximum equals the starting health, so a full bar means undamaged.
		healthSlider.maxValue = currentHealth;
	}

    /// <summary>
    /// This function is called when some party wants to take damages to tank.
    /// </summary>
    /// <param name="amount">Damage amount.</param>
    public void TakeDamage(float amount)
	{
		// Ignores hits after death, so health stops falling and there is no further vibration or
		// Die call.
		if(isDead){
			return;
		}

		VibrateManager.Vibrate ();

		// Health is not clamped: 5 health and a 30-damage missile leaves -25.
		currentHealth -= amount;
		Debug.Log("Player's current health is: " + currentHealth);
		healthSlider.value = currentHealth;
		
		// Die runs at most once, because it sets isDead and TakeDamage returns early once that is
		// set.
		if(currentHealth <= 0 && !isDead){
            Die();
		}
	}

    /// <summary>
    /// It is triggered when the player dies.
    /// </summary>
	private void Die(){
		VibrateManager.Vibrate ();

		isDead = true;
		
		// Freezes the Rigidbody's rotation so the destroyed tank stops turning from impacts.
		this.gameObject.GetComponent<Rigidbody>().freezeRotation = true;
		explosionSound.PlaySound();

		// The one shared explosion object is moved to the tank, and each child particle system is
		// cleared and replayed.
		explosionEffect.transform.position = transform.position;
		ParticleSystem[] systems = explosionEffect.GetComponentsInChildren<ParticleSystem>();
		
		foreach(ParticleSystem system in systems)
		{
			system.Clear();
			system.Play();
		}
		
		// Disables the HUD and turret scripts, which stops their Update loops, such as turret
		// rotation.
		playerHUDActions.enabled = false;
		playerTurretActions.enabled = false;
		
		// Static flag read by GameOverScreen.Awake in the next scene, where a loss skips all
		// profile updates.
		GameOverScreen.userWon = false;
		// Invoke finds the method by this string and waits in scaled time, so the name must match
		// LoadGameOverScreen and the delay only passes while timeScale is above 0.
		Invoke("LoadGameOverScreen", 3);
		
		// GetComponentInChildren checks this GameObject first, so this disables this component.
		gameObject.GetComponentInChildren<PlayerHealth>().enabled = false;
	}
	
	private void LoadGameOverScreen()
	{
		Application.LoadLevel ("GameOverMenu");
	}
    
    /// <summary>
    /// When something collides with the player this function is called.
    /// </summary>
    /// <param name="collision">Structure containing all the details about the collision.</param>
    public void OnCollisionEnter(Collision collision)
    {
        // Matching uses Contains, so a spawned name such as 'LeopardEnemyShell(Clone)' still
        // counts as a shell, and its prefix then gives 9 damage.
        string name = collision.collider.gameObject.name;

        // The checks run in this order, so a name containing two markers is handled by the first;
        // any other collision does nothing.
        if(name.Contains("EnemyBullet")){
            HitWithEnemyBullet(collision, name);
        } else if(name.Contains("EnemyShell")){
            HitWithEnemyShell(collision, name);
        } else if(name.Contains("EnemyMissile")){
            HitWithEnemyMissile(collision, name);
        }
    }
    #endregion
    
    #region Hit functions

    /// <summary>
    /// This function is called when you hit with enemy bullet.
    /// </summary>
    /// <param name="collision">Structure containing the information about the collision.</param>
    /// <param name="colliderName">Collider name.</param>
    public void HitWithEnemyBullet(Collision collision, string colliderName)
    {
        bulletHitSound.PlaySound();
        // The sound plays before damage, so it still plays after death, while TakeDamage and the
        // hit effect return early.
        CollisionDetected(collision, GetEnemyBulletDamage (colliderName));
    }

    /// <summary>
    /// This function is called when you hit with enemy shell.
    /// </summary>
    /// <param name="collision">Structure containing the information about the collision.</param>
    /// <param name="colliderName">Collider name.</param>
    public void HitWithEnemyShell(Collision collision, string colliderName)
    {
        shellHitSound.PlaySound();
        CollisionDetected(collision, GetEnemyShellDamage (colliderName));
    }

    /// <summary>
    /// This function is called when you hit with enemy missile.
    /// </summary>
    /// <param name="collision">Structure containing the information about the collision.</param>
    /// <param name="colliderName">Collider name.</param>
    public void HitWithEnemyMissile(Collision collision, string colliderName)
    {
        missileHitSound.PlaySound();
        CollisionDetected(collision, GetEnemyMissileDamage (colliderName));
    }

    /// <summary>
    /// Collisions are detected in this method.
    /// </summary>
    /// <param name="collision">Structure containing all the details about the collision.</param>
    /// <param name="damage">Damage amount.</param>
    private void CollisionDetected(Collision collision, float damage)
    {
        // Health changes before the particles; if this hit kills, Die sets isDead and
        // ShowHitEffect skips every contact point.
        TakeDamage(damage);

        // Show hit particles
        foreach(ContactPoint point in collision.contacts){
            // Each contact point moves and restarts the same hitEffect object.
            ShowHitEffect(point.point);
        }
    }
    
    /// <summary>
    /// This method is responsible for showing the hit effects.
    /// </summary>
    /// <param name="hitPoint">Position of the hit.</param>
    private void ShowHitEffect(Vector3 hitPoint)
    {
        if(isDead){
            return;
        }

        // show the hit particles
        hitEffect.transform.position = hitPoint;
        ParticleSystem[] systems = hitEffect.GetComponentsInChildren<ParticleSystem>();
        
        foreach(ParticleSystem system in systems){
            system.Clear();
            system.Play();
        }
    }
    #endregion

    #region Get Enemy Damage functions

    /// <summary>
    /// This method returns Enemy Missile Damage on the basis of missile name.
    /// </summary>
    /// <returns>Damage Amount.</returns>
    /// <param name="missileName">Missile name.</param>
    private float GetEnemyMissileDamage(string missileName)
    {
        // An unknown prefix falls through to 0, so the hit plays its sound but costs no health.
        float missileDamage = 0F;
        
        // The prefix names the firing tank type: 'MagnumEnemyMissile' gives 24, which is the
        // generic 30 times Magnum's firepower 0.8.
        if(missileName.StartsWith("Leopard")) {
            missileDamage = Constants.LEOPARD_MISSILE_DAMAGE;
        } else if(missileName.StartsWith("Magnum")) {
            missileDamage = Constants.MAGNUM_MISSILE_DAMAGE;
        } else if(missileName.StartsWith("Terminator")) {
            missileDamage = Constants.TERMINATOR_MISSILE_DAMAGE;
        } else if(missileName.StartsWith("Cannon")) {
            missileDamage = Constants.CANNON_MISSILE_DAMAGE;
        }
        
        return missileDamage;
    }

    /// <summary>
    /// This method returns Enemy Shell Damage on the basis of shell name.
    /// </summary>
    /// <returns>The enemy shell damage.</returns>
    /// <param name="shellName">Shell name.</param>
    private float GetEnemyShellDamage(string shellName)
    {
        float shellDamage = 0F;

        // Same prefix rule as missiles: a Leopard shell does 9, which is 15 times 0.6.
        if(shellName.StartsWith("Leopard")) {
            shellDamage = Constants.LEOPARD_SHELL_DAMAGE;
        } else if(shellName.StartsWith("Magnum")) {
            shellDamage = Constants.MAGNUM_SHELL_DAMAGE;
        } else if(shellName.StartsWith("Terminator")) {
            shellDamage = Constants.TERMINATOR_SHELL_DAMAGE;
        } else if(shellName.StartsWith("Cannon")) {
            shellDamage = Constants.CANNON_SHELL_DAMAGE;
        }
        
        return shellDamage;
    }

    /// <summary>
    /// This method returns Enemy Bullet Damage on the basis of bullet name.
    /// </summary>
    /// <returns>The enemy bullet damage.</returns>
    /// <param name="bulletName">Bullet name.</param>
    private float GetEnemyBulletDamage(string bulletName)
    {
        float bulletDamage = 0F;
        
        // Bullets scale the same way: Terminator does 6 at full firepower and Leopard does 3.6.
        if(bulletName.StartsWith("Leopard")) {
            bulletDamage = Constants.LEOPARD_BULLET_DAMAGE;
        } else if(bulletName.StartsWith("Magnum")) {
            bulletDamage = Constants.MAGNUM_BULLET_DAMAGE;
        } else if(bulletName.StartsWith("Terminator")) {
            bulletDamage = Constants.TERMINATOR_BULLET_DAMAGE;
        } else if(bulletName.StartsWith("Cannon")) {
            bulletDamage = Constants.CANNON_BULLET_DAMAGE;
        }

        return bulletDamage;
    }
    #endregion
}

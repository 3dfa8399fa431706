/*
 * Player-side turret control built on TurretActions. The HUD sets rotate flags that Update turns
 * into rotation, and the fire methods launch projectiles under player names within the in-flight
 * limits from the base class. Missiles allow one in flight and a per-round quota, unless unlimited
 * missiles are owned and the tank is a Challenger.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerTurretActions : TurretActions
{
    public const float BULLET_DAMAGE = 1F;
    public const int BULLET_SCORE = 10;
	public const float SHELL_DAMAGE = 10F;
	public const int SHELL_SCORE = 100;
    public const float MISSILE_DAMAGE = 50F;
    public const int MISSILE_SCORE = 500;
    
	/// <summary>
	/// Set on press and cleared on release; if both are held, left wins in Update.
	/// </summary>
	bool leftRotate;
	bool rightRotate;
	protected bool unlimitedMissiles;
    
    private void Start()
    {
        // The store sells unlimited missiles only as an add-on to the Challenger.
        Dictionary<string, int> tanksMap = ProfileManager.GetPlayerProfile().GetTanks();
        // The indexer throws if the tank map lacks the UnlimitedMissiles key. The root name only
        // has to start with 'Challenger', so 'Challenger(Clone)' qualifies.
        unlimitedMissiles = tanksMap[ProfileManager.TANK_UNLIMITED_MISSILES] == ProfileManager.ENTITY_AVAILABLE
            && transform.root.name.StartsWith(ProfileManager.TANK_CHALLENGER_KEY);
    }

    private void Update()
	{
		if (leftRotate)
		{
			turretTurnSound.PlaySound ();
			// Turns 10 degrees per second around local up; it is scaled by deltaTime, so the
			// turret does not turn while timeScale is 0.
			transform.Rotate(Vector3.up, -Time.deltaTime * 10, Space.Self);
		}
		else if (rightRotate)
		{
			turretTurnSound.PlaySound ();
			transform.Rotate(Vector3.up, Time.deltaTime * 10, Space.Self);
		}
		else
		{
			turretTurnSound.StopSound ();
		}
	}
    
	/// <summary>
	///  Bullet button clicked.
	/// </summary>
	public void BulletButtonPressed()
    {
        // Presses beyond the in-flight limit are dropped, not queued.
        if(numOfBulletsAlive < maxNumOfBulletsAlive)
        {
            FireBullet("PlayerBullet");
        }
	}

	/// <summary>
	/// Shell button pressed.
	/// </summary>
	public void ShellButtonPressed()
    {
        if(numOfShellsAlive < maxNumOfShellsAlive)
        {
            FireShell("PlayerShell");
        }
	}

	/// <summary>
	/// Missile button pressed.
	/// </summary>
	public void MissileButtonPressed()
    {
        // we allow users to have 1 missile at a time
        if(numOfMissilesAlive == 0)
		{
            if (unlimitedMissiles || numOfMissilesUtilized < maxNumOfMissilesAvailable)
            {
				FireMissile("PlayerMissile");
			}
		}
	}
	
	public bool CanDisableMissileButton()
	{
		// True once the quota is used and unlimited missiles are off; for example, max 3 with 3
		// used returns true, and the HUD then disables the button.
		return !unlimitedMissiles && numOfMissilesUtilized >= maxNumOfMissilesAvailable;
	}
    
	/// <summary>
	/// Left rotate button pressed.
	/// </summary>
	public void LeftRotateButtonPressed()
	{
		leftRotate = true;
	}

	/// <summary>
	/// Right rotate button pressed.
	/// </summary>
	public void RightRotateButtonPressed()
	{
		rightRotate = true;
	}
	
	/// <summary>
	/// Left rotate button released.
	/// </summary>
	public void LeftRotateButtonReleased()
	{
		leftRotate = false;
	}
	
	/// <summary>
	/// Right rotate button released.
	/// </summary>
	public void RightRotateButtonReleased()
	{
		rightRotate = false;
	}
}

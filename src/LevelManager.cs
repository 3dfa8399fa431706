using UnityEngine;

/// <summary>
/// Loads the game's levels.
/// </summary>
public abstract class LevelManager
{
	public static void Load(string levelName)
	{
		Application.LoadLevel(levelName);
	}
}

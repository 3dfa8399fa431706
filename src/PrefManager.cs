using UnityEngine;

/// <summary>
/// Keeps the user's settings, read from PlayerPrefs.
/// </summary>
public abstract class PrefManager
{
	private const string VOLUME_KEY = "VOLUME_KEY";
	private const string MUSIC_KEY = "MUSIC_KEY";
	private const string VIBRATE_KEY = "VIBRATE_KEY";

	// Unset settings mean full volume, music on and vibrate on, also before LoadUserPrefs has run.
	private static float volumeSetting = 1F;
	private static bool musicSetting = true;
	private static bool vibrateSetting = true;

	public static void LoadUserPrefs()
	{
		volumeSetting = PlayerPrefs.GetFloat(VOLUME_KEY, 1F);
		musicSetting = PlayerPrefs.GetInt(MUSIC_KEY, 1) == 1;
		vibrateSetting = PlayerPrefs.GetInt(VIBRATE_KEY, 1) == 1;
	}

	/// <summary>
	/// Gets the volume setting, from 0 to 1.
	/// </summary>
	public static float GetVolumeSetting()
	{
		return volumeSetting;
	}

	public static bool GetMusicSetting()
	{
		return musicSetting;
	}

	public static bool GetVibrateSetting()
	{
		return vibrateSetting;
	}
}

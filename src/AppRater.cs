/*
 * Counts app launches in PlayerPrefs and asks the listener to show a rating dialog once the stored
 * count reaches three. Players with ads turned off, or who have already rated, are skipped. Init
 * counts at most one launch per run, and AppRatedByUser stops all later prompts.
 */
using UnityEngine;

public static class AppRater
{
	private static bool initialized = false;
	private const int LAUNCHES_UNTIL_PROMPT = 3;
	private const string LAUNCHES_KEY = "LAUNCHES_KEY";
	private const string APP_RATED_KEY = "APP_RATED_KEY";
	
	public static void Init(AppRaterListener listener)
	{
		if(initialized == true)
		{
			return;
		}

		if(ProfileManager.GetPlayerProfile().GetShowAds() == false)
		{
			return;
		}
		if(PlayerPrefs.HasKey(APP_RATED_KEY))
		{
			return;
		}
		if(PlayerPrefs.HasKey(LAUNCHES_KEY))
		{
			int launches = PlayerPrefs.GetInt(LAUNCHES_KEY);
			// On launches 1 to 3 the stored count goes 1, 2, 3. On launch 4 the stored 3 triggers
			// the dialog and resets the count to 0, so a prompt comes every fourth launch.
			if(launches >= LAUNCHES_UNTIL_PROMPT)
			{
				PlayerPrefs.SetInt(LAUNCHES_KEY, 0);
				listener.DisplayAppRaterDialog();
			}
			else
			{
				launches++;
				PlayerPrefs.SetInt(LAUNCHES_KEY, launches);
			}
		}
		else
		{
			PlayerPrefs.SetInt(LAUNCHES_KEY, 1);
		}
		initialized = true;
	}
	
	public static void AppRatedByUser()
	{
		PlayerPrefs.SetInt(APP_RATED_KEY, 1);
	}
	
	public interface AppRaterListener
	{
		void DisplayAppRaterDialog();
	}
}

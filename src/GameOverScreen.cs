/*
 * Builds the end-of-round screen from static state left by the round. userWon picks the layout: a
 * loss hides the congratulations text, while a win hides retry and updates the profile. On a win,
 * if the objective just played is the profile's current objective, its rank achievement is flagged
 * and the next objective unlocked, up to OBJECTIVE5. The objective's best score is raised if
 * beaten, and the profile is then stored and written to disk. currentObjective and userWon must be
 * set before this scene loads, because Awake reads them at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameOverScreen : GenericScreen 
{
	/// <summary>
	/// Static, so it survives the scene change. It defaults to the first objective and picks both
	/// the profile keys updated and the scene that Retry reloads.
	/// </summary>
	public static int currentObjective = ProfileManager.OBJECTIVE1;
	
	public Button retryButton;
	/// <summary>
	/// PlayerHealth sets this false on death. Only a true value reaches UpdatePlayerProfile, so
	/// losses never change saved progress or best scores.
	/// </summary>
	public static bool userWon;
	public Text congText;
	public Text scoreText;
	
	private void Awake()
	{
		// update the profile based on the performance
		if(!userWon)
		{
			// A loss keeps the retry button visible and only hides the congratulations text.
			congText.enabled = false;
		}
		else
		{
			// A win removes retry, since the next objective is unlocked below.
			retryButton.gameObject.SetActive(false);
			// update the player profile based on this result
			UpdatePlayerProfile ();
		}
		
		// ScoreManager.score is static, so the round's final value is still readable after the
		// scene change.
		scoreText.text = "Score: " + ScoreManager.score;
		
		// display fullscreen ad
		AdManager.DisplayFullscreenAd();
	}
    #region Player Profile functions

	/// <summary>
	/// Updates the player profile based on what the current objective is.
	/// </summary>
	private void UpdatePlayerProfile()
	{
		// get the currrent player profile
		PlayerProfile profile = ProfileManager.GetPlayerProfile();
		
		// check if the player has crossed newest objective
		if(currentObjective == profile.GetCurrentObjective())
		{
			// update the achievements
			switch(currentObjective)
			{
			// Each objective maps to one rank, from 1 Lieutenant through 5 General, recorded with
			// the UPDATED_ON_SERVER flag. This runs only when the objective played is the newest
			// unlocked one, so replaying an earlier objective flags nothing.
			case ProfileManager.OBJECTIVE1:
				profile.UpdateAchievement(ProfileManager.LIEUTENANT_KEY, ProfileManager.UPDATED_ON_SERVER);
				break;
				
			case ProfileManager.OBJECTIVE2:
				profile.UpdateAchievement(ProfileManager.CAPTAIN_KEY, ProfileManager.UPDATED_ON_SERVER);
				break;
				
			case ProfileManager.OBJECTIVE3:
				profile.UpdateAchievement(ProfileManager.MAJOR_KEY, ProfileManager.UPDATED_ON_SERVER);
				break;
				
			case ProfileManager.OBJECTIVE4:
				profile.UpdateAchievement(ProfileManager.COLONEL_KEY, ProfileManager.UPDATED_ON_SERVER);
				break;
				
			case ProfileManager.OBJECTIVE5:
				profile.UpdateAchievement(ProfileManager.GENERAL_KEY, ProfileManager.UPDATED_ON_SERVER);
				break;	
			}
			
			// update the objective if needed
			if(currentObjective != ProfileManager.OBJECTIVE5)
			{
				// Unlocks the next objective; at OBJECTIVE5 it stays 5. Example: winning objective
				// 3 while it is current sets the current objective to 4.
				profile.SetCurrentObjective(currentObjective + 1);
			}
		}
		
		// update the scores
		Dictionary<string, int> scores = profile.GetScores();
		
		// The comparison is strict, so tying the best score changes nothing; for example, best
		// 1200 and score 1500 stores 1500. The dictionary indexer throws if the profile lacks the
		// objective's key.
		switch(currentObjective)
		{
		case ProfileManager.OBJECTIVE1:
			if(ScoreManager.score > scores[ProfileManager.OBJECTIVE1HIGHESTSCORE_KEY])
			{
				profile.UpdateScore(ProfileManager.OBJECTIVE1HIGHESTSCORE_KEY, ScoreManager.score);
			}
			break;
			
		case ProfileManager.OBJECTIVE2:
			if(ScoreManager.score > scores[ProfileManager.OBJECTIVE2HIGHESTSCORE_KEY])
			{
				profile.UpdateScore(ProfileManager.OBJECTIVE2HIGHESTSCORE_KEY, ScoreManager.score);
			}
			break;
			
		case ProfileManager.OBJECTIVE3:
			if(ScoreManager.score > scores[ProfileManager.OBJECTIVE3HIGHESTSCORE_KEY])
			{
				profile.UpdateScore(ProfileManager.OBJECTIVE3HIGHESTSCORE_KEY, ScoreManager.score);
			}
			break;
			
		case ProfileManager.OBJECTIVE4:
			if(ScoreManager.score > scores[ProfileManager.OBJECTIVE4HIGHESTSCORE_KEY])
			{
				profile.UpdateScore(ProfileManager.OBJECTIVE4HIGHESTSCORE_KEY, ScoreManager.score);
			}
			break;
			
		case ProfileManager.OBJECTIVE5:
			if(ScoreManager.score > scores[ProfileManager.OBJECTIVE5HIGHESTSCORE_KEY])
			{
				profile.UpdateScore(ProfileManager.OBJECTIVE5HIGHESTSCORE_KEY, ScoreManager.score);
			}
			break;
		}

		// set the profile and save it
		ProfileManager.SetPlayerProfile(profile);
		// Hands the profile back as the shared instance, then SavePlayerProfile rewrites the
		// profile file with it.
		ProfileManager.SavePlayerProfile();
	}
    #endregion
    #region Triggered by buttons

    /// <summary>
    /// Continue button pressed.
    /// </summary>
    public void ContinuePressed()
    {
        VibrateManager.Vibrate ();
        // Returns to the main menu whether the round was won or lost.
        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// Retry pressed.
    /// </summary>
    public void RetryPressed()
    {
        VibrateManager.Vibrate ();
        // Reloads the scene matching currentObjective; a value outside 1 to 5 loads nothing.
        switch(currentObjective)
        {
            case ProfileManager.OBJECTIVE1:
            LevelManager.Load("Objective1");
            break;
            
            case ProfileManager.OBJECTIVE2:
            LevelManager.Load("Objective2");
            break;
            
            case ProfileManager.OBJECTIVE3:
            LevelManager.Load("Objective3");
            break;
            
            case ProfileManager.OBJECTIVE4:
            LevelManager.Load("Objective4");
            break;
            
            case ProfileManager.OBJECTIVE5:
            LevelManager.Load("Objective5");
            break;
        }
    }
    #endregion
}

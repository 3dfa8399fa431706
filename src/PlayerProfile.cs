/*
 * Holds one player's saved state: achievement and score values, each paired with a status map that
 * uses the same keys, plus tank availability, ad and first-use flags and the current objective.
 * Updating an achievement or score marks that key NOT_UPDATED_ON_SERVER in its status map and
 * raises newScoreOrAchievement, so other code can tell which entries still need sending. The
 * getters hand out the live dictionaries rather than copies, so callers that change them change
 * this profile directly.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This class represent the player profile. It containts information
/// about the player scores, acheivements and tanks acquired and show_ads variable.
/// </summary>
[System.Serializable]
public class PlayerProfile {

    /// <summary>
    /// Achievement values by rank name; the constructor starts all five ranks at 0.
    /// </summary>
    private Dictionary<string, int> achievements;
    private Dictionary<string, int> scores;
    /// <summary>
    /// Keyed like achievements; each value is a ProfileManager status code for the entry with the
    /// same key.
    /// </summary>
    private Dictionary<string, int> achievementsStatus;
    private Dictionary<string, int> scoresStatus;
    /// <summary>
    /// Each value is ProfileManager.ENTITY_AVAILABLE or ENTITY_NOT_AVAILABLE for the named tank or
    /// item.
    /// </summary>
    private Dictionary<string, int> tanks;
    private bool firstTimeUse;
    private bool showAds;
    private int currentObjective;
    /// <summary>
    /// Raised by UpdateAchievement and UpdateScore; it is lowered only through
    /// SetNewScoreOrAchievement.
    /// </summary>
    private bool newScoreOrAchievement;

    /// <summary>
    /// Defaults for a new player: Tiger, Blazer and Abram start available, and the other five
    /// entries start locked.
    /// </summary>
    public PlayerProfile(){

        achievements = new Dictionary<string, int>();
        achievements.Add("LIEUTENANT", 0);
        achievements.Add("CAPTAIN", 0);
        achievements.Add("MAJOR", 0);
        achievements.Add("COLONEL", 0);
        achievements.Add("GENERAL", 0);

        achievementsStatus = new Dictionary<string, int>();
        achievementsStatus.Add("LIEUTENANT", ProfileManager.NOT_UPDATED_ON_SERVER);
        achievementsStatus.Add("CAPTAIN", ProfileManager.NOT_UPDATED_ON_SERVER);
        achievementsStatus.Add("MAJOR", ProfileManager.NOT_UPDATED_ON_SERVER);
        achievementsStatus.Add("COLONEL", ProfileManager.NOT_UPDATED_ON_SERVER);
        achievementsStatus.Add("GENERAL", ProfileManager.NOT_UPDATED_ON_SERVER);

        scores = new Dictionary<string, int>();
        scores.Add("OBJECTIVE1HIGHESTSCORE", 0);
        scores.Add("OBJECTIVE2HIGHESTSCORE", 0);
        scores.Add("OBJECTIVE3HIGHESTSCORE", 0);
        scores.Add("OBJECTIVE4HIGHESTSCORE", 0);
        scores.Add("OBJECTIVE5HIGHESTSCORE", 0);

        scoresStatus = new Dictionary<string, int>();
        scoresStatus.Add("OBJECTIVE1HIGHESTSCORE", ProfileManager.NOT_UPDATED_ON_SERVER);
        scoresStatus.Add("OBJECTIVE2HIGHESTSCORE", ProfileManager.NOT_UPDATED_ON_SERVER);
        scoresStatus.Add("OBJECTIVE3HIGHESTSCORE", ProfileManager.NOT_UPDATED_ON_SERVER);
        scoresStatus.Add("OBJECTIVE4HIGHESTSCORE", ProfileManager.NOT_UPDATED_ON_SERVER);
        scoresStatus.Add("OBJECTIVE5HIGHESTSCORE", ProfileManager.NOT_UPDATED_ON_SERVER);

        tanks = new Dictionary<string, int>();
        tanks.Add("Tiger", ProfileManager.ENTITY_AVAILABLE);
        tanks.Add("Blazer", ProfileManager.ENTITY_AVAILABLE);
        tanks.Add("Abram", ProfileManager.ENTITY_AVAILABLE);
        tanks.Add("Renault", ProfileManager.ENTITY_NOT_AVAILABLE);
        tanks.Add("Sherman", ProfileManager.ENTITY_NOT_AVAILABLE);
        tanks.Add("Titan", ProfileManager.ENTITY_NOT_AVAILABLE);
        tanks.Add("Challenger", ProfileManager.ENTITY_NOT_AVAILABLE);
        tanks.Add("UnlimitedMissiles", ProfileManager.ENTITY_NOT_AVAILABLE);

        firstTimeUse = true;
        showAds = true;
        currentObjective = ProfileManager.OBJECTIVE1;
        newScoreOrAchievement = false;

    }

    /// <summary>
    /// Dictionary indexer assignment adds the key when it is missing, so an unknown key creates new
    /// entries in both achievements and achievementsStatus instead of throwing.
    /// </summary>
    public void UpdateAchievement(string key, int value){
        achievements[key] = value;
        achievementsStatus[key] = ProfileManager.NOT_UPDATED_ON_SERVER;
        newScoreOrAchievement = true;
    }	


    /// <summary>
    /// Same pattern as UpdateAchievement: the value is stored and its status is reset, so an entry
    /// already sent is marked to be sent again.
    /// </summary>
    public void UpdateScore(string key, int value){
        scores[key] = value;
        scoresStatus[key] = ProfileManager.NOT_UPDATED_ON_SERVER;
        newScoreOrAchievement = true;
    }

    /// <summary>
    /// Unlike scores and achievements, a tank change has no status entry and does not raise
    /// newScoreOrAchievement.
    /// </summary>
    public void UpdateTank(string key, int value){
        tanks[key] = value;
    }

    public void SetFirstTimeUse(bool value)
    {
        firstTimeUse = value;
    }

    public void SetNewScoreOrAchievement(bool value)
    {
        newScoreOrAchievement = value;
    }

    public void SetCurrentObjective(int value)
    {
        currentObjective = value;
    }

    public bool GetNewScoreOrAchievement()
    {
        return newScoreOrAchievement;
    }

    /// <summary>
    /// Returns the field itself, so edits through the result skip the status and flag updates.
    /// </summary>
    public Dictionary<string, int> GetAchievements()
    {
        return achievements;
    }

    public Dictionary<string, int> GetAchievementsStatus()
    {
        return achievementsStatus;
    }

    public Dictionary<string, int> GetScores()
    {
        return scores;
    }

    public Dictionary<string, int> GetScoresStatus()
    {
        return scoresStatus;
    }

    public Dictionary<string, int> GetTanks()
    {
        return tanks;
    }

    public bool GetFirstTimeUse()
    {
        return firstTimeUse;
    }

    public bool GetShowAds()
    {
        return showAds;
    }

    public int GetCurrentObjective()
    {
        return currentObjective;
    }

    /// <summary>
    /// Replaces the whole map with the caller's instance, so later UpdateAchievement calls write
    /// into that same dictionary.
    /// </summary>
    public void SetAchievementsStatus(Dictionary<string, int> status)
    {
        achievementsStatus = status;
    }

    public void SetScoresStatus(Dictionary<string, int> status)
    {
        scoresStatus = status;
    }

    public void SetShowAds(bool value)
    {
        showAds = value;
    }

}

/*
 * Holds one shared PlayerProfile in a static field and persists it with BinaryFormatter to a file
 * under Application.persistentDataPath. The static constructor loads it the first time a static
 * method or field is used, so GetPlayerProfile returns either the loaded profile or a fresh one.
 * Callers read the profile, change it, pass it to SetPlayerProfile, then call SavePlayerProfile,
 * which rewrites the whole file. The constants are keys and flag values used inside the profile's
 * maps.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Provides the interface to load and save the player profile
/// </summary>
public abstract class ProfileManager
{
    public const string LIEUTENANT_KEY                  = "LIEUTENANT";
    public const string CAPTAIN_KEY                     = "CAPTAIN";
    public const string MAJOR_KEY                       = "MAJOR";
    public const string COLONEL_KEY                     = "COLONEL";
    public const string GENERAL_KEY                     = "GENERAL";
    public const string OBJECTIVE1HIGHESTSCORE_KEY      = "OBJECTIVE1HIGHESTSCORE";
    public const string OBJECTIVE2HIGHESTSCORE_KEY      = "OBJECTIVE2HIGHESTSCORE";
    public const string OBJECTIVE3HIGHESTSCORE_KEY      = "OBJECTIVE3HIGHESTSCORE";
    public const string OBJECTIVE4HIGHESTSCORE_KEY      = "OBJECTIVE4HIGHESTSCORE";
    public const string OBJECTIVE5HIGHESTSCORE_KEY      = "OBJECTIVE5HIGHESTSCORE";
    
    // tanks
    public const string TANK_TIGER_KEY                  = "Tiger";
    public const string TANK_BLAZER_KEY                 = "Blazer";
    public const string TANK_ABRAM_KEY                  = "Abram";
    public const string TANK_RENAULT_KEY                = "Renault";
    public const string TANK_SHERMAN_KEY                = "Sherman";
    public const string TANK_TITAN_KEY                  = "Titan";
    public const string TANK_CHALLENGER_KEY             = "Challenger";
    public const string TANK_UNLIMITED_MISSILES			= "UnlimitedMissiles";

    // entity available
    public const int ENTITY_AVAILABLE                   = 1;
    public const int ENTITY_NOT_AVAILABLE               = 0;

    // updated on server
	public const int UPDATED_ON_SERVER					= 1;
	public const int NOT_UPDATED_ON_SERVER				= 0;
    
    // objective key
    public const int OBJECTIVE1                         = 1;
    public const int OBJECTIVE2                         = 2;
    public const int OBJECTIVE3                         = 3;
    public const int OBJECTIVE4                         = 4;
    public const int OBJECTIVE5                         = 5;
    
    /// <summary>
    /// Starts with a slash because it is appended directly to persistentDataPath.
    /// </summary>
    private const string PROFILE_FILENAME               = "/botReloadedProfile.dat";
    private static PlayerProfile playerProfile;
    
    static ProfileManager()
    {
        LoadPlayerProfile();
    }
    
    public static void SavePlayerProfile()
    {
        // A null profile, for example after SetPlayerProfile(null), is replaced by a new one
        // before saving.
        if (playerProfile == null)
        {
            playerProfile = new PlayerProfile();
        }

        BinaryFormatter bf = new BinaryFormatter();
        // File.Create truncates any existing file before Serialize writes it; finally closes the
        // handle even if serialization throws.
        FileStream file = File.Create(Application.persistentDataPath + PROFILE_FILENAME);
        try
        {
            bf.Serialize(file, playerProfile);
        }
        finally
        {
            file.Close();
        }
    }
    
    public static void LoadPlayerProfile()
    {
        if(File.Exists(Application.persistentDataPath + PROFILE_FILENAME))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + PROFILE_FILENAME, FileMode.Open);
            try
            {
                // Deserialization exceptions propagate; thrown from the static constructor, they
                // surface as TypeInitializationException.
                playerProfile = (PlayerProfile) bf.Deserialize(file);
            }
            finally
            {
                file.Close();
            }
        }
        else
        {
            playerProfile = new PlayerProfile();
        }
    }

    public static PlayerProfile GetPlayerProfile()
    {
        // Returns the shared instance, so a caller's changes are visible everywhere before saving.
        return playerProfile;
    }

    public static void SetPlayerProfile(PlayerProfile profile)
    {
        playerProfile = profile;
    }
}

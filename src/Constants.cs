using UnityEngine;

/// <summary>
/// Provides constants that are used all around the application
/// </summary>
public abstract class Constants
{
    #region Common Constants

    public const float GENERIC_STARTING_HEALTH                  = 100F;
    public const float GENERIC_ENEMY_MISSILE_DAMAGE             = 30F;
    public const float GENERIC_ENEMY_SHELL_DAMAGE               = 15F;
    public const float GENERIC_ENEMY_BULLET_DAMAGE              = 6F;
    public const float LEOPARD_FIREPOWER                        = 0.6F;
    public const float MAGNUM_FIREPOWER                         = 0.8F;
    public const float TERMINATOR_FIREPOWER                     = 1F;
    public const float CANNON_FIREPOWER                         = 0.8F;
    public const float LEOPARD_MISSILE_DAMAGE                   = 18F;
    public const float LEOPARD_SHELL_DAMAGE                     = 9F;
    public const float LEOPARD_BULLET_DAMAGE                    = 3.6F;
    public const float MAGNUM_MISSILE_DAMAGE                    = 24F;
    public const float MAGNUM_BULLET_DAMAGE                     = 4.8F;
    public const float MAGNUM_SHELL_DAMAGE                      = 12F;
    public const float TERMINATOR_MISSILE_DAMAGE                = 30F;
    public const float TERMINATOR_SHELL_DAMAGE                  = 15F;
    public const float TERMINATOR_BULLET_DAMAGE                 = 6F;
    public const float CANNON_MISSILE_DAMAGE                    = 24F;
    public const float CANNON_SHELL_DAMAGE                      = 12F;
    public const float CANNON_BULLET_DAMAGE                     = 4.8F;

    public const float GENERIC_TANK_MOVEMENT_SPEED              = 8F;
    public const float GENERIC_TANK_ANGULAR_SPEED               = 80F;
    public const float GENERIC_TURRET_ANGULAR_SPEED             = 0.2F;
    #endregion
    
    #region Playerprefs Constants
    
    // keys
    public const string LIEUTENANT_ID                           = "YOUR_LIEUTENANT_ACHIEVEMENT_ID";
    public const string CAPTAIN_ID                              = "YOUR_CAPTAIN_ACHIEVEMENT_ID";
    public const string MAJOR_ID                                = "YOUR_MAJOR_ACHIEVEMENT_ID";
    public const string COLONEL_ID                              = "YOUR_COLONEL_ACHIEVEMENT_ID";
    public const string GENERAL_ID                              = "YOUR_GENERAL_ACHIEVEMENT_ID";
    public const string OBJECTIVE1_HIGHEST_SCORE_ID             = "YOUR_OBJECTIVE1_LEADERBOARD_ID";
    public const string OBJECTIVE2_HIGHEST_SCORE_ID             = "YOUR_OBJECTIVE2_LEADERBOARD_ID";
    public const string OBJECTIVE3_HIGHEST_SCORE_ID             = "YOUR_OBJECTIVE3_LEADERBOARD_ID";
    public const string OBJECTIVE4_HIGHEST_SCORE_ID             = "YOUR_OBJECTIVE4_LEADERBOARD_ID";
    public const string OBJECTIVE5_HIGHEST_SCORE_ID             = "YOUR_OBJECTIVE5_LEADERBOARD_ID";
    #endregion
    
    #region iAP constants
    
    // app store ids for iAP
    public const string SKU_RENAULT                             = "sku_renault";
    public const string SKU_SHERMAN                             = "sku_sherman";
    public const string SKU_TITAN                               = "sku_titan";
    public const string SKU_CHALLENGER                          = "sku_challenger";
    public const string SKU_COMBO_SAVER1                        = "sku_combo_saver1";
    public const string SKU_COMBO_SAVER2                        = "sku_combo_saver2";
    public const string SKU_MEGA_SAVER                          = "sku_mega_saver";
    public const string SKU_UNLIMITED_MISSILES					= "sku_unlimited_missiles";

    #endregion

    #region Admob constants

    // admob keys
    public const string ANDROID_BANNER_AD_UNIT_ID               = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
    public const string ANDROID_FULLSCREEN_AD_UNIT_ID           = "YOUR_ANDROID_FULLSCREEN_AD_UNIT_ID";
    public const string IOS_BANNER_AD_UNIT_ID                   = "YOUR_IOS_BANNER_AD_UNIT_ID";
    public const string IOS_FULLSCREEN_AD_UNIT_ID               = "YOUR_IOS_FULLSCREEN_AD_UNIT_ID";

    #endregion

    #region Outgoing links
    
    // mobile & non-mobile BOT URL
    public const string ANDROID_MOBILE_BOT_URL                  = "market://details?id=com.zenderen.battletankreloaded";
    public const string IOS_MOBILE_BOT_URL                      = "http://appstore.com/battleoftanksreloaded";
    public const string ANDROID_NON_MOBILE_BOT_URL              = "https://play.google.com/store/apps/details?id=com.zenderen.battletankreloaded";
    public const string IOS_NON_MOBILE_BOT_URL                  = "http://appstore.com/battleoftanksreloaded";
    
    // dragon slayer urls
    public const string DS_IOS_URL                              = "http://appstore.com/dragonslayerreignoffire";
    public const string DS_ANDROID_URL                          = "https://play.google.com/store/apps/details?id=com.zenderen.dragonslayer";
    
    // other game urls
    public const string FFG_ANDROID_URL                         = "https://play.google.com/store/apps/details?id=com.zenderen.fightforglory";
    public const string TT_ANDROID_URL                          = "https://play.google.com/store/apps/details?id=com.zenderen.templetreasure";
    public const string FC_ANDROID_URL                          = "https://play.google.com/store/apps/details?id=com.zenderen.coininhole2d.android";
    
    public const string EULA_URL                                = "http://www.zenderen.example/battle-tank-reloaded-eula/";
    public const string CREDITS_URL                             = "http://www.zenderen.example/battle-tank-reloaded/";

    #endregion

    #region Outgoing intents
    
    // app name
    public const string APP_NAME                                = "Battle of Tanks 3D Reloaded";

    // facebook constants
    public const string FB_DESCRIPTION                          = "The Battle of Tanks just got more awesome! Now play your favorite game with enhanced graphics and effects.";
    public const string FB_CAPTION                              = "Check out this awesome 3D game that I am playing";
    public const string FB_REDIRECT_URL                         = "http://www.zenderen.example/battle-tank-reloaded";
    public const string FB_SHARE_URL                            = "https://www.facebook.com/dialog/share";
    public const string FB_APP_ID                               = "YOUR_FACEBOOK_APP_ID";
    public const string BOT_PICTURE_URL                         = "http://www.zenderen.example/wp-content/uploads/2015/01/bot_reloaded_icon.png";
    
    // twitter constants
    public const string TWITTER_SHARE_URL                       = "http://twitter.com/intent/tweet";
    public const string TWITTER_TWEET                           = "The 3D game #BattleOfTanks just got better. Check out the reloaded version. #IDRTG #indiedev #indiegame #gamedev";
    public const string TWITTER_RELATED_ACCOUNT                 = "zenderen";
    
    // google+ constants
    public const string GOOGLE_PLUS_SHARE_URL                   = "https://plus.google.com/share";
    #endregion

    /// <summary>
    /// Gets the dragon slayer URL based on the device being used.
    /// </summary>
    /// <returns>
    /// The dragon slayer URL.
    /// </returns>
    public static string GetDSURL()
    {
        string dsUrl = string.Empty;

        #if UNITY_IOS && !UNITY_EDITOR
        dsUrl = DS_IOS_URL;
        #else
        dsUrl = DS_ANDROID_URL;
        #endif

        return dsUrl;
    }

    /// <summary>
    /// Gets the mobile BOT URL.
    /// </summary>
    /// <returns>
    /// The mobile BOT URL.
    /// </returns>
    public static string GetMobileBOTURL()
    {
        string botUrl = string.Empty;

        #if UNITY_IOS && !UNITY_EDITOR
        botUrl = IOS_MOBILE_BOT_URL;
        #else
        botUrl = ANDROID_MOBILE_BOT_URL;
        #endif

        return botUrl;
    }

    /// <summary>
    /// Gets the non mobile BOT URL.
    /// </summary>
    /// <returns>
    /// The non mobile BOT URL.
    /// </returns>
    public static string GetNonMobileBOTURL()
    {
        string botUrl = string.Empty;

        #if UNITY_IOS && !UNITY_EDITOR
        botUrl = IOS_NON_MOBILE_BOT_URL;
        #else
        botUrl = ANDROID_NON_MOBILE_BOT_URL;
        #endif

        return botUrl;
    }
}

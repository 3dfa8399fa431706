using GooglePlayGames;

/// <summary>
/// This class is a singleton created to initialize the game services
/// </summary>
public class GameServicesManager{

	private GameServicesManager()
    {
        // Activation happens in the constructor, so it runs at most once, when Init first creates
        // the instance.
        PlayGamesPlatform.Activate();
    }

    private static GameServicesManager instance = null;

    /// <summary>
    /// Init the singleton.
    /// </summary>
    public static void Init(){

        // Repeated calls do nothing once the instance exists; the check is not locked, so Init
        // should be called from one thread.
        if (instance == null) instance = new GameServicesManager();

    }

}

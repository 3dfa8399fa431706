using UnityEngine;

public class MainMenuScreen : GenericScreen, OpenIABManager.OpenIABManagerListener, AppRater.AppRaterListener
{
	public Transform appRaterDialog;

	void Awake()
	{
		PrefManager.LoadUserPrefs ();
		
		GameServicesManager.Init ();

		AdManager.DisplayBannerAd ();

		AppRater.Init(this);
	}

	void OpenIABManager.OpenIABManagerListener.OnPurchaseSuccess(string sku)
	{
		ShowOKDialog ("Purchase Success", "Thank you for purchase! \n Enjoy the game.");
		AdManager.HideBannerAd ();
	}
	
	void OpenIABManager.OpenIABManagerListener.OnPurchaseFailure(string error)
	{
		ShowOKDialog ("Purchase Failure", "Error completing transaction! \n Try again later.");
	}
	
	void OpenIABManager.OpenIABManagerListener.OnInitFailed(string error)
	{
		ShowOKDialog ("Service Failed", "Error initializing IAP service. \n Try again later.");
	}
	
	void Start()
	{
		OpenIABManager.Init (this);
	}

	public void ExitButtonPressed()
	{
		VibrateManager.Vibrate ();
		Application.Quit();
	}
	
	public void SettingsButtonPressed()
	{
		VibrateManager.Vibrate ();
		Application.LoadLevel("SettingsMenu");
	}
	
	public void HelpButtonPressed()
	{
		VibrateManager.Vibrate ();
		Application.LoadLevel("HelpMenu");
	}
	
	public void PlayButtonPressed()
	{
		VibrateManager.Vibrate ();
		LevelManager.Load("PlayMenu");
	}
	
	public void MoreButtonPressed()
	{
		VibrateManager.Vibrate ();
		Application.LoadLevel("MoreMenu");
	}
	
	public void UnlockButtonPressed()
	{
		VibrateManager.Vibrate ();
		UnlockScreen.comingFromScreen = UnlockScreen.MAIN_MENU_SCREEN;
		LevelManager.Load("UnlockMenu");
	}
	
	public void ScoresButtonPressed()
	{
		VibrateManager.Vibrate ();
		Application.LoadLevel("ScoresMenu");
	}

	void AppRater.AppRaterListener.DisplayAppRaterDialog() {
		appRaterDialog.gameObject.SetActive (true);
	}

	public void AppRaterYesPressed() {
		appRaterDialog.gameObject.SetActive (false);
		AppRater.AppRatedByUser ();
		string appstoreLink = Constants.GetMobileBOTURL ();
		#if UNITY_ANDROID
		Application.OpenURL (appstoreLink);
		#endif
	}
	
	public void AppRaterNoPressed() {
		appRaterDialog.gameObject.SetActive (false);
	}

	public void FBButtonPressed()
	{
		Application.OpenURL("https://www.facebook.com/dialog/share?" +
		                    "app_id=YOUR_FACEBOOK_APP_ID" +
		                    "&href=" + WWW.EscapeURL(Constants.GetNonMobileBOTURL()) +
		                    "&picture=" + WWW.EscapeURL("http://www.gamestudio.example/wp-content/uploads/2015/01/bot_reloaded_icon.png") +
		                    "&name=" + WWW.EscapeURL("Battle of Tanks 3D Reloaded") +
		                    "&caption=" + WWW.EscapeURL("Check out this awesome 3D game that I am playing") +
		                    "&description=" + WWW.EscapeURL("The Battle of Tanks just got more awesome! Now play your favorite game with enhanced graphics and effects.") +
		                    "&redirect_uri=" + "http://www.gamestudio.example/battle-tank-reloaded");
	}
	
	public void TwitterButtonPressed()
	{
		Application.OpenURL("http://twitter.com/intent/tweet?" +
		                    "text=" + WWW.EscapeURL("The 3D game #BattleOfTanks just got better. Check out the reloaded version. #IDRTG #indiedev #indiegame #gamedev") +
		                    "&url=" + WWW.EscapeURL(Constants.GetNonMobileBOTURL()) +
		                    "&related=" + WWW.EscapeURL("zenderen") +
		                    "&lang=" + WWW.EscapeURL("en"));
	}
	
	public void GooglePlusButtonPressed()
	{
		Application.OpenURL("https://plus.google.com/share?" +
		                    "url=" + WWW.EscapeURL(Constants.GetNonMobileBOTURL()));
	}
}

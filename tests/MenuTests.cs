/*
 * Drives the game's menus, store and saved profile through the GameTest helpers: Launch runs
 * against a data directory and returns the log text, while Play sends scene loads, presses, hits
 * and waits and returns that log. Most tests check the log lines, the scene in
 * Application.loadedLevelName, what is shown, or the profile that ProfileManager loads back. Tests
 * share static state (billing, preferences, UnlockScreen.comingFromScreen, the profile), so any
 * test that changes it either sets what it needs first or, like the vibrate test, puts it back in
 * a finally block.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BillingService;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void StartOpensTheMainMenuWithItsServices()
	{
		string data = NewDataPath();
		string output = Launch(data, "show");
		Assert.Contains("[scene] MainMenu loaded\n[games services] activated\n[ad] banner YOUR_ANDROID_BANNER_AD_UNIT_ID shown\n[billing] started with 8 items", output);
		Assert.Contains("music: MenuTrack playing, volume 0.5", output);
		Assert.Contains("LAUNCHES_KEY=1", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
	}

	/// <summary>
	/// Launches 1 to 12 use one data directory. Launch 4 gets No, which must open no URL and must
	/// not raise the dialog again on its second show. Launch 8 gets Yes, which opens the store
	/// page. Launch 12 is the next fourth launch, so the expected list {4, 8} also proves that no
	/// prompt comes once the game is rated.
	/// </summary>
	[Fact]
	public void RatingPromptComesOnEveryFourthLaunchUntilRated()
	{
		string data = NewDataPath();
		string[] prompts = Enumerable.Range(1, 12).Select(launch => Launch(data, launch == 4 ? new[] { "show", "press AppRaterNoPressed", "show" }
			: launch == 8 ? new[] { "show", "press AppRaterYesPressed" } : new[] { "show" })).ToArray();
		Assert.Equal(new[] { 4, 8 }, Enumerable.Range(1, 12).Where(launch => prompts[launch - 1].Contains("appRaterDialog")));
		// Index 2 is the text after the second "scene MainMenu" in launch 4's output, which covers
		// only the show that follows the No press.
		Assert.DoesNotContain("appRaterDialog", prompts[3].Split("scene MainMenu")[2]);
		Assert.Contains("[url] market://details?id=com.zenderen.battletankreloaded", prompts[7]);
		Assert.DoesNotContain("[url]", prompts[3]);
	}

	[Fact]
	public void NoRatingPromptOrBannerWhileAdsAreOff()
	{
		string data = NewDataPath();
		// The environment variable is set before SavePlayerProfile so the profile with ads off is
		// written into this test's directory. The four launches then include the fourth one, which
		// would prompt if ads were on.
		ProfileManager.GetPlayerProfile().SetShowAds(false);
		System.Environment.SetEnvironmentVariable("TANK_BATTLE_DATA", data);
		ProfileManager.SavePlayerProfile();
		string output = string.Concat(Enumerable.Range(1, 4).Select(launch => Launch(data, "show")));
		Assert.DoesNotContain("appRaterDialog", output);
		Assert.DoesNotContain("[ad]", output);
	}

	[Fact]
	public void MainMenuButtonsOpenTheirScreensAndExitQuits()
	{
		var screens = new Dictionary<string, string> {
			["SettingsButtonPressed"] = "SettingsMenu", ["HelpButtonPressed"] = "HelpMenu", ["PlayButtonPressed"] = "PlayMenu",
			["MoreButtonPressed"] = "MoreMenu", ["UnlockButtonPressed"] = "UnlockMenu", ["ScoresButtonPressed"] = "ScoresMenu" };
		foreach (var screen in screens)
		{
			// Every button is pressed from a freshly loaded MainMenu, so each check sees only the
			// screen that one button opened.
			Play("load MainMenu", "press " + screen.Key);
			Assert.Equal(screen.Value, Application.loadedLevelName);
		}
		Assert.Contains("[quit]", Play("load MainMenu", "press ExitButtonPressed"));
	}

	[Fact]
	public void ShareButtonsOpenTheirLinks()
	{
		string output = Play("load MainMenu", "press FBButtonPressed", "press TwitterButtonPressed", "press GooglePlusButtonPressed");
		string store = "https%3A%2F%2Fplay.google.com%2Fstore%2Fapps%2Fdetails%3Fid%3Dcom.zenderen.battletankreloaded";
		Assert.Contains("[url] https://www.facebook.com/dialog/share?app_id=YOUR_FACEBOOK_APP_ID&href=" + store, output);
		Assert.Contains("[url] http://twitter.com/intent/tweet?text=The+3D+game+%23BattleOfTanks", output);
		Assert.Contains("[url] https://plus.google.com/share?url=" + store, output);
	}

	[Fact]
	public void HelpShowsTheControlsTheFaqAndTheLinks()
	{
		Play("load HelpMenu", "press ControlsButtonPressed");
		Assert.True(Shown("controlsImage"));
		Play("press ControlsImagePressed");
		Assert.False(Shown("controlsImage"));
		// The expected strings say each of these help buttons vibrates before its URL or scene
		// change, and Back from the FAQ returns to HelpMenu.
		string output = Play("press CreditsButtonPressed", "press EULAButtonPressed", "press FAQButtonPressed", "press BackButtonPressed");
		Assert.Contains("[url] " + Constants.CREDITS_URL + "\n[vibrate]\n[url] " + Constants.EULA_URL, output);
		Assert.Contains("[scene] FAQMenu loaded\n[vibrate]\n[scene] HelpMenu loaded", output);
		Play("press BackButtonPressed");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void MoreGamesOpenTheirLinks()
	{
		string output = Play("load MoreMenu", "press DragonSlayerPressed", "press FightForGloryPressed", "press FlickCoinPressed",
			"press TempleTreasurePressed", "press BackButtonPressed");
		foreach (string url in new[] { Constants.DS_ANDROID_URL, Constants.FFG_ANDROID_URL, Constants.FC_ANDROID_URL, Constants.TT_ANDROID_URL })
		{
			Assert.Contains("[url] " + url, output);
		}
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void StoreTabsShowOnePanelAtATimeAndBackReturns()
	{
		// Only the store panels are listed here, so panels.Where(Shown) returns exactly the panels
		// that are visible.
		string[] panels = { "renaultPanel", "shermanPanel", "titanPanel", "challengerPanel", "missilesPanel", "combo1Panel", "combo2Panel", "combo3Panel" };
		Play("load MainMenu", "press UnlockButtonPressed");
		Assert.True(Shown("renaultPanel"));
		Play("press CombosButtonPressed");
		Assert.Equal(new[] { "missilesPanel" }, panels.Where(Shown));
		Play("press TanksButtonPressed", "press TitanClicked");
		Assert.True(Shown("titanPanel"));
		Assert.False(Shown("renaultPanel") || Shown("combosFrame"));
		Play("press CombosButtonPressed", "press MegaSaverClicked");
		Assert.True(Shown("combo3Panel"));
		Assert.False(Shown("missilesPanel") || Shown("tanksFrame"));
		// The test expects the combos tab button to have a normal red component of 0.64 while the
		// combos tab is open.
		Assert.Equal(0.64F, Find<Button>("combosButton").colors.normalColor.r);
		Play("press BackButtonClicked");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// The back target comes from this static field, so setting it to the play menu makes Back
		// from UnlockMenu go to PlayMenu and not MainMenu.
		UnlockScreen.comingFromScreen = UnlockScreen.PLAY_MENU_SCREEN;
		Play("load UnlockMenu", "press BackButtonClicked");
		Assert.Equal("PlayMenu", Application.loadedLevelName);
	}

	[Fact]
	public void StoreRefusesWhatItsRulesForbidAndShowsTheUnpaidAnswer()
	{
		// Billing rejects payment unless acceptsPayment is set, so a purchase that gets past the
		// ownership rules answers "Purchase Failure". With only Renault owned, Combo Saver 1 is
		// refused as owned, but the Mega Saver is not. Nothing is paid for here, so ads stay on.
		Own("Renault");
		Play("load UnlockMenu");
		Assert.Equal("Item Already Owned", Answer("UnlockRenaultClicked"));
		Assert.Equal("Challenger tank not owned", Answer("UnlockMissilesClicked"));
		Assert.Equal("Combo Item Already Owned", Answer("UnlockComboSaver1Clicked"));
		Assert.Equal("Purchase Failure", Answer("UnlockComboSaver2Clicked"));
		Assert.Equal("Purchase Failure", Answer("UnlockMegaSaverClicked"));
		Own("Titan", "Challenger");
		Assert.Equal("Combo Item Already Owned", Answer("UnlockComboSaver2Clicked"));
		Assert.Equal("Combo Item Already Owned", Answer("UnlockMegaSaverClicked"));
		Assert.Equal("Purchase Failure", Answer("UnlockMissilesClicked"));
		Own("UnlimitedMissiles");
		Assert.Equal("Item Already Owned", Answer("UnlockMissilesClicked"));
		Assert.True(ProfileManager.GetPlayerProfile().GetShowAds());
	}

	/// <summary>
	/// The title is read before OK is pressed because OK dismisses the answer. That also leaves the
	/// store ready for the next button.
	/// </summary>
	private static string Answer(string button)
	{
		Play("press " + button);
		string title = Find<Text>("title").text;
		Play("press OKButtonPressedForUnlockScreen");
		return title;
	}

	[Fact]
	public void PaidPurchaseUnlocksItsItemsTurnsAdsOffAndIsSaved()
	{
		Billing.acceptsPayment = true;
		string output = Play("load MainMenu", "press UnlockButtonPressed", "press CombosButtonPressed", "press UnlockComboSaver2Clicked");
		Assert.Equal("Purchase Success", Find<Text>("title").text);
		Assert.Contains("[ad] banner YOUR_ANDROID_BANNER_AD_UNIT_ID hidden", output);
		// The profile is loaded again from storage, so these checks only pass if the purchase was
		// saved. Combo Saver 2 gives Sherman and Challenger, so those two read 1 and Renault and
		// Titan read 0.
		ProfileManager.LoadPlayerProfile();
		Dictionary<string, int> tanks = ProfileManager.GetPlayerProfile().GetTanks();
		Assert.Equal(new[] { 1, 1, 0, 0 }, new[] { tanks["Sherman"], tanks["Challenger"], tanks["Renault"], tanks["Titan"] });
		Assert.False(ProfileManager.GetPlayerProfile().GetShowAds());
		Assert.DoesNotContain("[ad]", Play("press BackButtonClicked", "load GameOverMenu"));
	}

	[Fact]
	public void EachItemUnlocksWhatItGives()
	{
		Billing.acceptsPayment = true;
		var gives = new Dictionary<string, string[]> {
			[Constants.SKU_RENAULT] = new[] { "Renault" }, [Constants.SKU_SHERMAN] = new[] { "Sherman" },
			[Constants.SKU_TITAN] = new[] { "Titan" }, [Constants.SKU_CHALLENGER] = new[] { "Challenger" },
			[Constants.SKU_COMBO_SAVER1] = new[] { "Renault", "Titan" }, [Constants.SKU_COMBO_SAVER2] = new[] { "Sherman", "Challenger" },
			[Constants.SKU_MEGA_SAVER] = new[] { "Renault", "Sherman", "Titan", "Challenger" },
			[Constants.SKU_UNLIMITED_MISSILES] = new[] { "UnlimitedMissiles" } };
		Play("load UnlockMenu");
		foreach (var item in gives)
		{
			// Each item starts from a new profile so that one item's grants don't show up under
			// the next one. Tiger, Blazer and Abram are taken out because a new profile already
			// owns them, as the profile line in ProfileIsKeptAcrossLaunches shows.
			ProfileManager.SetPlayerProfile(new PlayerProfile());
			OpenIABManager.PurchaseProduct(item.Key);
			var owned = ProfileManager.GetPlayerProfile().GetTanks().Where(t => t.Value == 1).Select(t => t.Key);
			Assert.Equal(item.Value, owned.Except(new[] { "Tiger", "Blazer", "Abram" }));
		}
	}

	[Fact]
	public void ProfileIsKeptAcrossLaunches()
	{
		string data = NewDataPath();
		// Two player missile hits each on the Leopard and the Magnum, then a 3.1 second wait, must
		// be enough to finish Objective1. The next launch must then report objective 2, rank
		// LIEUTENANT and a best score of 4000.
		Launch(data, "load Objective1", "hit LeopardTank PlayerMissile", "hit LeopardTank PlayerMissile",
			"hit MagnumTank PlayerMissile", "hit MagnumTank PlayerMissile", "wait 3.1");
		Assert.Contains("profile: tanks Tiger Blazer Abram; objective 2; ranks LIEUTENANT; best scores OBJECTIVE1HIGHESTSCORE=4000; ads on",
			Launch(data, "show"));
	}

	[Fact]
	public void MusicCarriesOnAcrossScenesChangesTrackAndPausesWithTheGame()
	{
		Play("load MainMenu");
		AudioSource music = SoundManager.instance.audio;
		Play("load HelpMenu");
		Assert.Same(music, SoundManager.instance.audio);
		Assert.Equal("MenuTrack", music.clip.name);
		Assert.True(music.isPlaying);
		Assert.Equal(0.5F, music.volume);
		Play("load Objective1");
		Assert.Equal("BattleTrack", music.clip.name);
		// Objective1 switches the clip on the same AudioSource, and only one "Music" object may
		// exist after loading several scenes.
		Assert.Single(Engine.Objects, o => o.name == "Music");
		Play("press PauseButtonPressed");
		Assert.False(music.isPlaying);
		Play("press PlayButtonPressed");
		Assert.True(music.isPlaying);

		string data = NewDataPath();
		// With MUSIC_KEY 0 the track must not play, and the stored volume of 0.6 must come out as
		// 0.3, half the stored value.
		File.WriteAllLines(Path.Combine(data, "PlayerPrefs.txt"), new[] { "VOLUME_KEY=0.6", "MUSIC_KEY=0" });
		Assert.Contains("music: MenuTrack not playing, volume 0.3", Launch(data, "show"));
	}

	[Fact]
	public void TapsVibrateWhileTheSettingIsOn()
	{
		Assert.Contains("[vibrate]", Play("load HelpMenu", "press ControlsButtonPressed"));
		// PrefManager reads preferences only when LoadUserPrefs is called, so it is called after
		// each change. The finally block puts vibration back on for the tests that expect
		// "[vibrate]".
		PlayerPrefs.SetInt("VIBRATE_KEY", 0);
		try
		{
			PrefManager.LoadUserPrefs();
			Assert.DoesNotContain("[vibrate]", Play("press ControlsImagePressed"));
		}
		finally
		{
			PlayerPrefs.SetInt("VIBRATE_KEY", 1);
			PrefManager.LoadUserPrefs();
		}
	}

	[Fact]
	public void LogoFitsTheScreenAndTheStoreTankTurns()
	{
		Play("load UnlockMenu", "wait 1");
		// The expected scale is 0.1 × 1920 / 1080 ≈ 0.1778, checked to four decimal places. After
		// one second of waiting, the store tank's heading must be 20 to within one decimal place.
		Assert.Equal(0.1F * 1920 / 1080, GameObject.Find("Logo").transform.localScale.y, 4);
		Assert.Equal(20.0, Heading(GameObject.Find("DisplayTank").transform), 1);
	}
}

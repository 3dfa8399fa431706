using AdService;

/// <summary>
/// Shows the banner and fullscreen ads while the player profile has ads on.
/// </summary>
public abstract class AdManager
{
	private static BannerAd bannerAd;

	/// <summary>
	/// The banner is made once, then shown again on each call.
	/// </summary>
	public static void DisplayBannerAd()
	{
		if (ProfileManager.GetPlayerProfile().GetShowAds() == false)
		{
			return;
		}
		if (bannerAd == null)
		{
			bannerAd = new BannerAd(GetBannerAdUnitId());
		}
		bannerAd.Show();
	}

	public static void HideBannerAd()
	{
		if (bannerAd != null)
		{
			bannerAd.Hide();
		}
	}

	public static void DisplayFullscreenAd()
	{
		if (ProfileManager.GetPlayerProfile().GetShowAds() == false)
		{
			return;
		}
		FullscreenAd fullscreenAd = new FullscreenAd(GetFullscreenAdUnitId());
		fullscreenAd.Load();
		fullscreenAd.Show();
	}

	private static string GetBannerAdUnitId()
	{
		#if UNITY_IOS && !UNITY_EDITOR
		return Constants.IOS_BANNER_AD_UNIT_ID;
		#else
		return Constants.ANDROID_BANNER_AD_UNIT_ID;
		#endif
	}

	private static string GetFullscreenAdUnitId()
	{
		#if UNITY_IOS && !UNITY_EDITOR
		return Constants.IOS_FULLSCREEN_AD_UNIT_ID;
		#else
		return Constants.ANDROID_FULLSCREEN_AD_UNIT_ID;
		#endif
	}
}

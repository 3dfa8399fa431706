/*
 * Keeps one listener, the screen that last called Init, and starts the billing service with the
 * eight product ids only on the first Init or on the next Init after a failed start. A purchase
 * goes to the service with two callbacks. Success marks what the product gives as available in the
 * player profile, turns ads off, saves the profile and tells the listener. Failure passes the
 * error to the listener.
 */
using BillingService;

/// <summary>
/// Starts the in-app billing service, and unlocks what each purchased item gives.
/// </summary>
public static class OpenIABManager
{
	/// <summary>
	/// Set to true before the start completes and back to false in OnInitFailed, so the next Init
	/// retries after a failed start.
	/// </summary>
	private static bool initialized = false;
	private static OpenIABManagerListener listener;

	/// <summary>
	/// The latest screen becomes the listener; the billing service is started once.
	/// </summary>
	public static void Init(OpenIABManagerListener listener)
	{
		// Replaced before the early return, so callbacks reach the newest screen even when the
		// service is already started.
		OpenIABManager.listener = listener;
		if (initialized == true)
		{
			return;
		}
		initialized = true;
		Billing.Start(new string[] {
			Constants.SKU_RENAULT, Constants.SKU_SHERMAN, Constants.SKU_TITAN, Constants.SKU_CHALLENGER,
			Constants.SKU_COMBO_SAVER1, Constants.SKU_COMBO_SAVER2, Constants.SKU_MEGA_SAVER, Constants.SKU_UNLIMITED_MISSILES
		}, OnInitFailed);
	}

	public static void PurchaseProduct(string sku)
	{
		// The failure lambda reads the listener field when it runs, so it reaches whichever screen
		// called Init last.
		Billing.Purchase(sku, OnPurchaseSuccess, error => listener.OnPurchaseFailure(error));
	}

	private static void OnInitFailed(string error)
	{
		initialized = false;
		listener.OnInitFailed(error);
	}

	/// <summary>
	/// Unlocks what the item gives and turns the ads off, saves the profile, then tells the listener.
	/// </summary>
	private static void OnPurchaseSuccess(string sku)
	{
		PlayerProfile profile = ProfileManager.GetPlayerProfile();
		foreach (string key in GetUnlockedKeys(sku))
		{
			profile.UpdateTank(key, ProfileManager.ENTITY_AVAILABLE);
		}
		// Ads go off for every successful purchase, including an id that unlocks nothing.
		profile.SetShowAds(false);
		ProfileManager.SavePlayerProfile();
		listener.OnPurchaseSuccess(sku);
	}

	private static string[] GetUnlockedKeys(string sku)
	{
		switch (sku)
		{
		case Constants.SKU_RENAULT:
			return new string[] { ProfileManager.TANK_RENAULT_KEY };
		case Constants.SKU_SHERMAN:
			return new string[] { ProfileManager.TANK_SHERMAN_KEY };
		case Constants.SKU_TITAN:
			return new string[] { ProfileManager.TANK_TITAN_KEY };
		case Constants.SKU_CHALLENGER:
			return new string[] { ProfileManager.TANK_CHALLENGER_KEY };
		case Constants.SKU_COMBO_SAVER1:
			// Combo products unlock several keys. For example, SKU_COMBO_SAVER1 gives both the
			// Renault and the Titan keys.
			return new string[] { ProfileManager.TANK_RENAULT_KEY, ProfileManager.TANK_TITAN_KEY };
		case Constants.SKU_COMBO_SAVER2:
			return new string[] { ProfileManager.TANK_SHERMAN_KEY, ProfileManager.TANK_CHALLENGER_KEY };
		case Constants.SKU_MEGA_SAVER:
			return new string[] { ProfileManager.TANK_RENAULT_KEY, ProfileManager.TANK_SHERMAN_KEY, ProfileManager.TANK_TITAN_KEY, ProfileManager.TANK_CHALLENGER_KEY };
		case Constants.SKU_UNLIMITED_MISSILES:
			return new string[] { ProfileManager.TANK_UNLIMITED_MISSILES };
		}
		// An id not listed gives an empty array, so the loop in OnPurchaseSuccess unlocks nothing.
		return new string[0];
	}

	public interface OpenIABManagerListener
	{
		void OnPurchaseSuccess(string sku);
		void OnPurchaseFailure(string error);
		void OnInitFailed(string error);
	}
}

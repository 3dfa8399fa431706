/*
 * The unlock store screen shows a tanks tab and a combos tab, and shows the detail panel of the
 * selected item. Each unlock button reads the player profile's tank map to see what is owned. It
 * then either shows a refusal dialog or asks OpenIABManager to buy a product. Awake builds the
 * first view, and Start registers this screen as the purchase listener, so the results come back
 * through the three listener methods, which only show a dialog. The Back button reads the static
 * comingFromScreen value to pick which scene to load.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class UnlockScreen : GenericScreen, OpenIABManager.OpenIABManagerListener
{
	/// <summary>
	/// The two values comingFromScreen can hold and BackButtonClicked compares against.
	/// </summary>
	public const int MAIN_MENU_SCREEN = 1;
	public const int PLAY_MENU_SCREEN = 2;

	public RectTransform renaultPanel;
	public RectTransform shermanPanel;
	public RectTransform titanPanel;
	public RectTransform challengerPanel;
	public RectTransform missilesPanel;
	public RectTransform combo1Panel;
	public RectTransform combo2Panel;
	public RectTransform combo3Panel;
	public RectTransform tanksFrame;
	public RectTransform combosFrame;

	public Button tanksButton;
	public Button combosButton;

    /// <summary>
    /// Being static, the value is kept across scene loads and can be set before this scene opens.
    /// Any value other than 1 or 2 makes Back do nothing.
    /// </summary>
    public static int comingFromScreen = MAIN_MENU_SCREEN;

	/// <summary>
	/// Ranges from 0 to 4. It is only accurate right after UpdateNumOfTanksUnlocked runs, which is
	/// why the mega saver handlers call that method first.
	/// </summary>
	private int numOfTanksUnlocked;

	/// <summary>
	/// Tint for the tab button that is not selected; selectedColor marks the active tab.
	/// </summary>
	private Color nonSelectedColor = new Color (0.3f, 0.3f, 0.3f);
	private Color selectedColor = new Color(0.64f, 0, 0);

	// Called when the purchase of sku item is success
	void OpenIABManager.OpenIABManagerListener.OnPurchaseSuccess (string sku)
	{
		// The same message is shown whatever sku was bought; this method does not touch the
		// profile or the panels.
		ShowOKDialog("Purchase Success", "Thank you for purchase! \n Enjoy the game.");
		AdManager.HideBannerAd ();
	}

	// Called when the purchase of sku item fails
	void OpenIABManager.OpenIABManagerListener.OnPurchaseFailure (string error)
	{
		ShowOKDialog("Purchase Failure", "Error completing transaction! \n Try again later.");
	}
	
	// Called when there is an IAP service init error
	void OpenIABManager.OpenIABManagerListener.OnInitFailed (string error)
	{
		ShowOKDialog("Service Failed", "Error initializing IAP service. \n Try again later.");
	}

	void Awake()
	{
		renaultPanel.gameObject.SetActive (true);
		UpdateNumOfTanksUnlocked ();
		// Starting on the tanks tab hides every combo panel and shows the Renault panel. Because
		// TanksButtonPressed also vibrates, the device vibrates once when the screen loads.
		TanksButtonPressed();
	}

	void Start()
	{
		// This runs in Start, after Awake has built the view, and registers this object so the
		// purchase outcomes reach the listener methods above.
		OpenIABManager.Init (this);
	}

	private void SetTanksButtonColor(Color color)
	{
		ColorBlock colorBlk = tanksButton.colors;
		// Only the RGB channels of the passed colour are kept; the alpha is always written as 255.
		colorBlk.normalColor = new Color(color.r, color.g, color.b, 255);
		tanksButton.colors = colorBlk;
	}

	private void SetCombosButtonColor(Color color)
	{
		ColorBlock colorBlk = combosButton.colors;
		colorBlk.normalColor = new Color(color.r, color.g, color.b, 255);
		combosButton.colors = colorBlk;
	}

	void OnDestroy()
	{
	}

	private void UpdateNumOfTanksUnlocked ()
	{
		// Count how many tanks are unlocked
		numOfTanksUnlocked = 0;
		
		// The map is indexed directly, so each of the four tank names must be present as a key. A
		// missing key throws KeyNotFoundException.
		Dictionary<string, int> tanksMap = ProfileManager.GetPlayerProfile ().GetTanks ();
		
		// For example, if only Renault and Titan are ENTITY_AVAILABLE, the four checks leave the
		// count at 2.
		if(tanksMap ["Renault"] == ProfileManager.ENTITY_AVAILABLE) {
			numOfTanksUnlocked++;
		}
		
		if(tanksMap ["Sherman"] == ProfileManager.ENTITY_AVAILABLE) {
			numOfTanksUnlocked++;
		}
		
		if(tanksMap ["Titan"] == ProfileManager.ENTITY_AVAILABLE) {
			numOfTanksUnlocked++;
		}
		
		if(tanksMap ["Challenger"] == ProfileManager.ENTITY_AVAILABLE) {
			numOfTanksUnlocked++;
		}
    }
	
	/// <summary>
	/// The four tank handlers each activate one panel and deactivate the other three, so exactly
	/// one tank detail panel is visible.
	/// </summary>
	public void RenaultClicked()
	{
		VibrateManager.Vibrate ();
		
		renaultPanel.gameObject.SetActive (true);
		shermanPanel.gameObject.SetActive (false);
		titanPanel.gameObject.SetActive (false);
		challengerPanel.gameObject.SetActive (false);
		
	}
	
	public void ShermanClicked()
	{
		VibrateManager.Vibrate ();
		
		renaultPanel.gameObject.SetActive (false);
		shermanPanel.gameObject.SetActive (true);
		titanPanel.gameObject.SetActive (false);
		challengerPanel.gameObject.SetActive (false);
	}
	
	public void TitanClicked()
	{
		VibrateManager.Vibrate ();
		
		renaultPanel.gameObject.SetActive (false);
		shermanPanel.gameObject.SetActive (false);
		titanPanel.gameObject.SetActive (true);
		challengerPanel.gameObject.SetActive (false);
	}
	
	public void ChallengerClicked()
	{
		VibrateManager.Vibrate ();
		
		renaultPanel.gameObject.SetActive (false);
		shermanPanel.gameObject.SetActive (false);
		titanPanel.gameObject.SetActive (false);
		challengerPanel.gameObject.SetActive (true);
	}
	
	/// <summary>
	/// The combo-side handlers work the same way on the missiles and combo panels.
	/// </summary>
	public void MissilesClicked()
	{
		VibrateManager.Vibrate ();
		
		missilesPanel.gameObject.SetActive (true);
		combo1Panel.gameObject.SetActive (false);
		combo2Panel.gameObject.SetActive (false);
		combo3Panel.gameObject.SetActive (false);
	}
	
	public void ComboSaver1Clicked()
	{
		VibrateManager.Vibrate ();
		
		missilesPanel.gameObject.SetActive (false);
		combo1Panel.gameObject.SetActive (true);
		combo2Panel.gameObject.SetActive (false);
		combo3Panel.gameObject.SetActive (false);
	}
	
	public void ComboSaver2Clicked()
	{
		VibrateManager.Vibrate ();
		
		missilesPanel.gameObject.SetActive (false);
		combo1Panel.gameObject.SetActive (false);
		combo2Panel.gameObject.SetActive (true);
		combo3Panel.gameObject.SetActive (false);
	}
	
	public void MegaSaverClicked()
	{
		VibrateManager.Vibrate ();
		
		missilesPanel.gameObject.SetActive (false);
		combo1Panel.gameObject.SetActive (false);
		combo2Panel.gameObject.SetActive (false);
		combo3Panel.gameObject.SetActive (true);
		
		// Refreshes the count when the mega saver panel opens; UnlockMegaSaverClicked recomputes
		// it again before using it.
		UpdateNumOfTanksUnlocked();
	}
	
	public void UnlockRenaultClicked()
	{
		VibrateManager.Vibrate ();
		
		Dictionary<string, int> tanksMap = ProfileManager.GetPlayerProfile ().GetTanks ();
		
		// The ownership check runs before any purchase request, so an owned tank is never sent to
		// the store again.
		if (tanksMap ["Renault"] == ProfileManager.ENTITY_AVAILABLE)
		{			
			ShowOKDialog("Item Already Owned", "You already own this item. \n Try unlocking a different one.");
			
		}
		else
		{
			// The product id passed here picks what is bought; the outcome comes back through the
			// listener registered in Start.
			OpenIABManager.PurchaseProduct("sku_renault");
		}
	}
	
	public void UnlockTitanClicked()
	{
		VibrateManager.Vibrate ();
		
		Dictionary<string, int> tanksMap = ProfileManager.GetPlayerProfile ().GetTanks ();
		
		if (tanksMap ["Titan"] == ProfileManager.ENTITY_AVAILABLE)
		{			
			ShowOKDialog("Item Already Owned", "You already own this item. \n Try unlocking a different one.");
		}
		else
		{
			OpenIABManager.PurchaseProduct("sku_titan");
		}
	}
	
	public void UnlockChallengerClicked()
	{
		VibrateManager.Vibrate ();
		
		Dictionary<string, int> tanksMap = ProfileManager.GetPlayerProfile ().GetTanks ();
		
		if (tanksMap ["Challenger"] == ProfileManager.ENTITY_AVAILABLE)
		{			
			ShowOKDialog("Item Already Owned", "You already own this item. \n Try unlocking a different one.");
		}
		else
		{
			OpenIABManager.PurchaseProduct("sku_challenger");
		}
	}
	
	public void UnlockShermanClicked()
	{
		VibrateManager.Vibrate ();
		
		Dictionary<string, int> tanksMap = ProfileManager.GetPlayerProfile ().GetTanks ();

		if (tanksMap ["Sherman"] == ProfileManager.ENTITY_AVAILABLE)
		{			
			ShowOKDialog("Item Already Owned", "You already own this item. \n Try unlocking a different one.");
		}
		else
		{
			OpenIABManager.PurchaseProduct("sku_sherman");
		}
	}
	
	public void UnlockMissilesClicked()
	{
		VibrateManager.Vibrate ();
		
		Dictionary<string, int> tanksMap = ProfileManager.GetPlayerProfile ().GetTanks ();
		
		// Missiles can only be added on to Challenger.
		if (tanksMap ["Challenger"] != ProfileManager.ENTITY_AVAILABLE)
		{
			ShowOKDialog("Challenger tank not owned", "Unlock Challenger tank first and try again.");
		}
		else
		{
			// Challenger is unlocked
			if (tanksMap ["UnlimitedMissiles"] == ProfileManager.ENTITY_AVAILABLE)
			{
				ShowOKDialog("Item Already Owned", "You already own this item. \n Try unlocking a different one.");
			}
			else
			{
				OpenIABManager.PurchaseProduct("sku_unlimited_missiles");
			}
		}
	}
	
	public void UnlockComboSaver1Clicked()
	{
		VibrateManager.Vibrate ();
		
		Dictionary<string, int> tanksMap = ProfileManager.GetPlayerProfile ().GetTanks ();

		// If either Renault or Titan is already unlocked, it means atleast one of the combos is unlocked
		if (tanksMap ["Renault"] == ProfileManager.ENTITY_AVAILABLE || tanksMap ["Titan"] == ProfileManager.ENTITY_AVAILABLE)
		{			
			ShowOKDialog("Combo Item Already Owned", "Atleast one of the combo items owned. \n Try unlocking a different one.");
		}
		else
		{
			OpenIABManager.PurchaseProduct("sku_combo_saver1");
		}
	}

	public void UnlockComboSaver2Clicked()
	{
		VibrateManager.Vibrate ();

		Dictionary<string, int> tanksMap = ProfileManager.GetPlayerProfile ().GetTanks ();
		
		// If either Sherman or Challenger is already unlocked, it means atleast one of the combos is unlocked
		if (tanksMap ["Sherman"] == ProfileManager.ENTITY_AVAILABLE || tanksMap ["Challenger"] == ProfileManager.ENTITY_AVAILABLE)
		{			
			ShowOKDialog("Combo Item Already Owned", "Atleast one of the combo items owned. \n Try unlocking a different one.");
		}
		else
		{
			OpenIABManager.PurchaseProduct("sku_combo_saver2");
		}
	}

	public void UnlockMegaSaverClicked()
	{
		VibrateManager.Vibrate ();

		UpdateNumOfTanksUnlocked();

		// With 0 or 1 tanks owned the purchase goes ahead. With 2 or more, for example Renault
		// plus Sherman giving a count of 2, it is refused.
		if(numOfTanksUnlocked > 1)
		{
			ShowOKDialog("Combo Item Already Owned", "More than one of the combo items owned. \n Try unlocking a different one.");
		}
		else
		{
			OpenIABManager.PurchaseProduct("sku_mega_saver");
		}
	}

	public void BackButtonClicked()
	{
		VibrateManager.Vibrate ();

        // The two origins use different loaders: Application.LoadLevel for the main menu and
        // LevelManager.Load for the play menu.
        if (comingFromScreen == MAIN_MENU_SCREEN)
        {
            Application.LoadLevel("MainMenu");
        }
        else if (comingFromScreen == PLAY_MENU_SCREEN)
        {
            LevelManager.Load("PlayMenu");
        }
	}

	/// <summary>
	/// Switches to the tanks tab by recolouring both tab buttons, swapping the frames and hiding
	/// the combo panels. It then calls RenaultClicked, so the Renault panel is the default
	/// selection and the device vibrates twice.
	/// </summary>
	public void TanksButtonPressed()
	{
		VibrateManager.Vibrate ();

		SetTanksButtonColor (selectedColor);
		SetCombosButtonColor (nonSelectedColor);
		tanksFrame.gameObject.SetActive (true);
		combosFrame.gameObject.SetActive (false);
		missilesPanel.gameObject.SetActive (false);
		combo1Panel.gameObject.SetActive (false);
		combo2Panel.gameObject.SetActive (false);
		combo3Panel.gameObject.SetActive (false);
		RenaultClicked ();
	}

	public void CombosButtonPressed()
	{
		VibrateManager.Vibrate ();

		// Mirror of TanksButtonPressed: hides the tank panels and then selects missiles as the
		// default combo panel.
		SetTanksButtonColor (nonSelectedColor);
		SetCombosButtonColor (selectedColor);
		tanksFrame.gameObject.SetActive (false);
		combosFrame.gameObject.SetActive (true);
		renaultPanel.gameObject.SetActive (false);
		shermanPanel.gameObject.SetActive (false);
		titanPanel.gameObject.SetActive (false);
		challengerPanel.gameObject.SetActive (false);
		MissilesClicked ();
	}

	public void OKButtonPressedForUnlockScreen()
	{
		VibrateManager.Vibrate ();
		// okDialog belongs to the base screen; pressing OK here only hides it and changes no
		// purchase state.
		okDialog.gameObject.SetActive (false);
	}
}

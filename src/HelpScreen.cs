/*
 * Handles the help menu's buttons: each one vibrates if enabled, then loads another scene, opens
 * an external page, or shows the controls image.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpScreen : GenericScreen
{
	public Image controlsImage;

	public void BackButtonPressed()
	{
		VibrateManager.Vibrate ();
        Application.LoadLevel("MainMenu");
	}
	
	public void FAQButtonPressed()
	{
		VibrateManager.Vibrate ();
        Application.LoadLevel("FAQMenu");
	}
	
	public void ControlsButtonPressed()
	{
		VibrateManager.Vibrate ();
		// Shown over the menu; tapping the image itself hides it again through
		// ControlsImagePressed.
		controlsImage.gameObject.SetActive (true);
	}
	
	public void CreditsButtonPressed()
	{
		VibrateManager.Vibrate ();
		Application.OpenURL (Constants.CREDITS_URL);
	}

    public void EULAButtonPressed()
    {
        VibrateManager.Vibrate ();
		Application.OpenURL (Constants.EULA_URL);
    }

	public void ControlsImagePressed()
	{
		VibrateManager.Vibrate ();
		controlsImage.gameObject.SetActive (false);
	}
}

/*
 * Returns from the FAQ scene to the help menu, vibrating first if enabled.
 */
using UnityEngine;

public class FAQScreen : MonoBehaviour
{
	public void BackButtonPressed ()
	{
		VibrateManager.Vibrate ();
        Application.LoadLevel("HelpMenu");
	}
}

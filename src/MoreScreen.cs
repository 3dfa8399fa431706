using UnityEngine;

public class MoreScreen : MonoBehaviour
{
	public void BackButtonPressed()
	{
		VibrateManager.Vibrate ();
		Application.LoadLevel("MainMenu");
	}

	public void DragonSlayerPressed()
	{
		VibrateManager.Vibrate ();
		Application.OpenURL (Constants.GetDSURL ());
	}

	public void FightForGloryPressed()
	{
		VibrateManager.Vibrate ();
		#if UNITY_ANDROID
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.zenderen.fightforglory");
		#endif
	}

	public void FlickCoinPressed()
	{
		VibrateManager.Vibrate ();
		#if UNITY_ANDROID
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.zenderen.coininhole2d.android");
		#endif
	}

	public void TempleTreasurePressed()
	{
		VibrateManager.Vibrate ();
		#if UNITY_ANDROID
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.zenderen.templetreasure");
		#endif
	}
}

/*
 * Vibrates the handheld only when PrefManager's vibrate setting is on; the screen buttons call it
 * first.
 */
using UnityEngine;

public abstract class VibrateManager
{
    /// <summary>
    /// Vibrates the device on the basis of vibrate status.
    /// </summary>
    public static void Vibrate()
    {
        bool vibrateSetting = PrefManager.GetVibrateSetting();
        if (vibrateSetting)
        {
            Handheld.Vibrate();
        }
    }
}

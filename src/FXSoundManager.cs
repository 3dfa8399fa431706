using UnityEngine;

/// <summary>
/// Plays the clip of the AudioSource on this object as a sound effect.
/// </summary>
public class FXSoundManager : MonoBehaviour {

	/// <summary>
	/// A clip that still plays is not restarted, since the turret asks for its turning sound every frame.
	/// </summary>
	public void PlaySound() {
		if(!audio.isPlaying) {
			audio.Play();
		}
	}

	public void StopSound() {
		audio.Stop();
	}
}

/*
 * Keeps one background-music source alive across scene loads. The first instance becomes the
 * static instance and is kept on load. A later one passes its clip to the existing source only if
 * the clip differs, then destroys itself, so the same track keeps playing without a restart.
 * Stored volume is halved, and the static methods expect instance to be set.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	private const float VOL_DECREASE_FACTOR = 0.5f;
	public static SoundManager instance = null;
	private AudioSource currentAudio;

	private void Awake() 
	{
		currentAudio = GetComponent<AudioSource>();
		
		if (instance != null && instance != this) 
		{
			audio.Stop();
			if(instance.audio.clip != currentAudio.clip)
			{
				instance.audio.loop = true;
				instance.audio.clip = currentAudio.clip;
				instance.audio.volume = PrefManager.GetVolumeSetting()*VOL_DECREASE_FACTOR;
				if(PrefManager.GetMusicSetting())
				{
					instance.audio.Play();
				}
				else
				{
					instance.audio.Stop();
				}
			}
			Destroy(gameObject);
			return;
		}
		instance = this;
		instance.audio.loop = true;
		instance.audio.clip = currentAudio.clip;
		instance.audio.volume = PrefManager.GetVolumeSetting()*VOL_DECREASE_FACTOR;
		if(PrefManager.GetMusicSetting())
		{
			instance.audio.Play();
		}
		else
		{
			instance.audio.Stop();
		}
		DontDestroyOnLoad(gameObject);
	}

	public static void PlaySound(bool play)
	{
		if(play)
		{
			instance.audio.Play();
		}
		else
		{
			instance.audio.Stop();
		}
	}
	
	public static void ChangeVolume(float vol)
	{
		// For example, ChangeVolume(0.8f) gives a source volume of 0.4.
		instance.audio.volume = vol*VOL_DECREASE_FACTOR;
	}

	/// <summary>
	/// Pauses and resumes only while music is enabled, so resuming never starts music the player
	/// turned off.
	/// </summary>
	public void PauseAudio(bool pauseStatus)
	{
		if(pauseStatus)
		{
			if(instance != null && instance.audio != null && PrefManager.GetMusicSetting())
			{
				instance.audio.Pause();
			}
		}
		else
		{
			if(instance != null && instance.audio != null && PrefManager.GetMusicSetting())
			{
				instance.audio.Play();
			}
		}
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Manages all of the sounds in the app. 
/// </summary>
public class AudioManager
{
	public static AudioManager Instance;
	List<GameObject> listActiveSounds = new List<GameObject>();

    /// <summary>
    /// This function is used to set the master volume.
    /// </summary>
    /// <param name="volume"></param>
	public void SetGlobalVolume(float volume)
	{
		// AudioListener.volume scales every sound in the scene, from 0 (silent) to 1 (full).
		AudioListener.volume = volume;
	}

    /// <summary>
    /// This function plays a sound once.
    /// </summary>
    /// <param name="clip"></param>
	public void PlaySoundOnce(AudioClip clip)
	{
			if (PlayerInfo.SharedInstance().isSFXOn == 0) {
				return;
			}

			if (clip == null) 
			{
				return;
			}

			GameObject gameObj = new GameObject();
			AudioSource aSource = gameObj.AddComponent<AudioSource>();

			aSource.volume = 1f;
			aSource.loop = false;
			aSource.clip = clip;
			aSource.Play();
			
			//remove the gameobject to save the memory
			GameObject.Destroy(gameObj, clip.length);
	}

    /// <summary>
    /// This function plays a sound repeatedly.
    /// </summary>
    /// <param name="clip"></param>
    /// <returns></returns>
    public GameObject PlaySoundRepeat(AudioClip clip)
	{
			if (PlayerInfo.SharedInstance().isSFXOn == 0) {
				return null;
			}

			if (clip == null) 
			{
				return null;
			}
			
			GameObject gameObj = new GameObject();
			AudioSource aSource = gameObj.AddComponent<AudioSource>();
			
			aSource.volume = 1f;
			aSource.loop = true;
			aSource.clip = clip;
			aSource.Play();

			// Looping objects are never destroyed automatically; they stay alive and listed until
			// passed to StopSound.
			listActiveSounds.Add(gameObj);
			return gameObj;
	}

    /// <summary>
    /// This function stops the clip which was playing.
    /// </summary>
    /// <param name="soundObj"></param>
	public void StopSound(GameObject soundObj)
	{
			if (PlayerInfo.SharedInstance().isSFXOn == 0) {
				return;
			}
			if (soundObj == null) 
			{
				return;
			}

			// Only objects returned by PlaySoundRepeat are destroyed; any other object is ignored.
			if (listActiveSounds.Contains(soundObj)) 
			{
				listActiveSounds.Remove(soundObj);
				GameObject.Destroy(soundObj);
			}
	}
	
	/// <summary>
	/// Creates the shared instance on first call.
	/// </summary>
	public static AudioManager GetInstance()
	{
		if (AudioManager.Instance == null)
		{
			AudioManager.Instance = new AudioManager();
		}
		return AudioManager.Instance;
	}
}

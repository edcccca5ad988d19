/*
 * Keeps a menu music player through the static Instance and DontDestroyOnLoad, and switches its
 * AudioSource on or off from the player's music flag, where 1 means on.
 */
using UnityEngine;

public class MenuSoundManager : MonoBehaviour {
	
	public AudioClip[] SFXClips;
	public AudioClip[] BackgroundMusicClips;
	
	public static MenuSoundManager Instance;
	
	public float SFXVolume { get; set; }
	public float BackgroundVolume { get; set; }

	// Use this for initialization
	void Start ()
	{
		if(Instance != null)
			Destroy(gameObject);
		else
			Instance = this;
		
		DontDestroyOnLoad(gameObject);
		StartStopMusic(PlayerInfo.SharedInstance().isMusicOn);
	}
	
	public void StartStopMusic(int canPlay)
	{
		AudioSource audioSource = GetComponent<AudioSource>();
		// Does nothing when this object has no AudioSource, so calls from the options page are
		// harmless then.
		if(!audioSource)
			return;
		
		if(canPlay == 1)
		{
			audioSource.enabled = true;
		}
		else{
			audioSource.enabled = false;
		}
		
		audioSource.Play();
		audioSource.loop = true;
	}
	public void SetGlobalVolume(float volume)
	{
		AudioListener.volume = volume;
	}
	
	public void ChangeBG(AudioClip clip)
	{
	}
	
	public static MenuSoundManager GetInstance()
	{
		return Instance;
	}
}

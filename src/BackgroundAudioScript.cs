/*
 * Keeps one looping music source alive across scene loads, mutes it when the saved Sound
 * preference is 0, and starts playback 5.5 seconds after Start.
 */
using UnityEngine;

[System.Serializable]
public class BackgroundAudioScript : MonoBehaviour{
	
	private AudioSource audioSource;
	public AudioClip audioClip;
	private float volume = 0.8f;
	
	
	
	public void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	
	
	public void Start()
	{
		// SetMute and SetVolume need Start to have run first, because the source only exists from
		// here on.
		audioSource  = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
		audioSource.audio.loop = true;
		audioSource.audio.volume = volume;
		audioSource.audio.clip = audioClip;
		if(GetPreference("Sound") == 0)
			audioSource.audio.mute = true;
		Invoke("PlayBackgroundMusic", 5.5f);
		
	}

	public void PlayBackgroundMusic()
	{
			audioSource.audio.Play();
	}
	


	public int GetPreference(string key)
	{
		// A missing key is saved as 1, so sound starts out on.
		if (!PlayerPrefs.HasKey(key))
			SetPreference(key, 1);
		
		return PlayerPrefs.GetInt(key);
	}
	
	public void SetPreference(string key, int v)
	{
		PlayerPrefs.SetInt(key, v);
	}
	
	public void SetMute(bool v)
	{
		audioSource.audio.mute = v;	
	}
	
	public void SetVolume(float v)
	{
		audioSource.audio.volume = v;	
	}
	
	public void SetVolume()
	{
		audioSource.audio.volume = volume;	
	}
}

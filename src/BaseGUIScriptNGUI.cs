/*
 * Provides shared click sound and preference helpers on UIGameObject. Awake fetches MediaPlayer
 * there, Start adds an AudioSource, and PlayButtonClickClip plays the click clip unless the Effect
 * preference is 0. Missing keys default to 1 here.
 */
using UnityEngine;

[System.Serializable] 
public class BaseGUIScriptNGUI : MonoBehaviour{
	public AudioClip buttonClickAudioClip = null;
	AudioSource buttonClickAudioSource = null;
	public GUISkin Skin;
	MediaPlayer media;

	public void Awake () {
		media = (MediaPlayer)GameObject.Find("UIGameObject").GetComponent("MediaPlayer");
	}
	
	// Use this for initialization
	public void Start () {		
		// PlayButtonClickClip uses this source, so it must not be called before Start.
		buttonClickAudioSource = (AudioSource) gameObject.AddComponent(typeof( AudioSource ));
		buttonClickAudioSource.loop = false;
	}

	public void LoadLeaderBoard() {
	}

	public virtual int GetPreference(string key){
		if (!PlayerPrefs.HasKey(key))
			SetPreference(key,1);
	
		return PlayerPrefs.GetInt(key);
	}
	
	public virtual float GetPreference(string key,string Float){
		if (!PlayerPrefs.HasKey(key))
			SetPreference(key,1.0f);
	
		return PlayerPrefs.GetFloat(key);
	}
	
	public void SetPreference(string key, int v){
		PlayerPrefs.SetInt(key,v);
	}
	
	public void SetPreference(string key, float v){
		PlayerPrefs.SetFloat(key,v);
	}

	public void PlayButtonClickClip() {
		// A missing Effect key is stored and read as 1, so clicks play by default.
		if(GetPreference("Effect") == 0) return ;
		buttonClickAudioSource.clip= buttonClickAudioClip;
		buttonClickAudioSource.volume = 1;
		buttonClickAudioSource.Play();
	}
}

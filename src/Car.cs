/*
 * The player car's sound hub. The inspector clips (engine running, background music, wrong-way
 * alert, button click) play on the car's AudioSources as GameScript reports the race's state.
 * Music follows the saved Sound preference and effects the Effect preference (a missing key is
 * on). GetDistance gives the straight distance from the car to a point, for the race positions,
 * and each checkpoint the car passes is reported to GameScript, as the computer cars report theirs.
 */
using System.Collections.Generic;
using UnityEngine;

public class Car : MonoBehaviour
{
	public AudioClip carRunningClip;
	public AudioClip backgroundClip;
	public AudioClip wrongWayAlertClip;
	public AudioClip buttonClickClip;

	private AudioSource engineSource;
	private AudioSource backgroundSource;
	private AudioSource alertSource;
	private AudioSource clickSource;
	private List<AudioSource> pausedSources = new List<AudioSource>();

	void Awake()
	{
		// The engine plays on the car's own source, whose pitch PlayerCar_Script drives.
		engineSource = audio != null ? audio : AddSource(null);
		engineSource.clip = carRunningClip;
		engineSource.loop = true;
		backgroundSource = AddSource(backgroundClip);
		backgroundSource.loop = true;
		alertSource = AddSource(wrongWayAlertClip);
		clickSource = AddSource(buttonClickClip);
	}

	AudioSource AddSource(AudioClip clip)
	{
		AudioSource source = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
		source.clip = clip;
		return source;
	}

	public void GameActiveListener()
	{
		PlayCarRunningAudioClip();
		PlayAudioClipForBackground();
	}

	public void PlayCarRunningAudioClip()
	{
		if (GetPreference("Effect") == 1)
			engineSource.Play();
	}

	public void PlayAudioClipForBackground()
	{
		if (GetPreference("Sound") == 1)
			backgroundSource.Play();
	}

	public void GameOverListener()
	{
		engineSource.Stop();
		alertSource.Stop();
	}

	public void FinishPopUpListener()
	{
		engineSource.Stop();
		backgroundSource.Stop();
		alertSource.Stop();
	}

	public void PauseAudio()
	{
		pausedSources.Clear();
		foreach (AudioSource source in new[] { engineSource, backgroundSource, alertSource })
		{
			if (source.isPlaying)
			{
				source.Pause();
				pausedSources.Add(source);
			}
		}
	}

	public void ResumeAudio()
	{
		foreach (AudioSource source in pausedSources)
			source.Play();
		pausedSources.Clear();
	}

	public void PlayWrongWayAlertClip()
	{
		if (GetPreference("Effect") == 1 && !alertSource.isPlaying)
			alertSource.Play();
	}

	public void StopWrongWayAlertClip()
	{
		alertSource.Stop();
	}

	public void ButtonClickListener()
	{
		if (GetPreference("Effect") == 1)
			clickSource.Play();
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "CheckPoint")
			((GameScript)GameObject.Find("UIGameObject").GetComponent("GameScript")).AddCheckCount(gameObject, other.name);
	}

	public float GetDistance(Transform point)
	{
		return Vector3.Distance(point.position, transform.position);
	}

	int GetPreference(string key)
	{
		if (!PlayerPrefs.HasKey(key))
			PlayerPrefs.SetInt(key, 1);
		return PlayerPrefs.GetInt(key);
	}
}

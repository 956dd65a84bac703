/*
 * Sits on the car's root. Crash plays the crash clip once at the volume CrashController works out
 * from the impact; ControlSound fades the other sounds on this object to full or to silence over
 * fadeTime seconds, a step a frame, as SoundToggler's trigger zones ask.
 */
using System.Collections;
using UnityEngine;

public class SoundController : MonoBehaviour
{
	public AudioClip crashClip;
	private AudioSource crashSource;

	void Awake()
	{
		crashSource = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
		crashSource.clip = crashClip;
		crashSource.loop = false;
	}

	public IEnumerator Crash(float volume)
	{
		crashSource.volume = volume;
		crashSource.Play();
		yield return null;
	}

	public IEnumerator ControlSound(bool on, float fadeTime)
	{
		float target = on ? 1f : 0f;
		for (float elapsed = 0f; elapsed < fadeTime; elapsed += Time.deltaTime)
		{
			SetVolume(Mathf.Lerp(1f - target, target, elapsed / fadeTime));
			yield return null;
		}
		SetVolume(target);
	}

	void SetVolume(float volume)
	{
		foreach (AudioSource source in GetComponents<AudioSource>())
		{
			if (source != crashSource)
				source.volume = volume;
		}
	}
}

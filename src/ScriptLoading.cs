/*
 * Runs the logo splash screen. It loads the Chinese or default logo texture, caches Chartboost
 * interstitials for seven locations, and wires up the logo's flicker tweens. After four seconds it
 * loads the HomeScreen scene, whether or not the flicker has finished.
 */
using UnityEngine;
using System.Collections;

public class ScriptLoading : MonoBehaviour {

	public UITexture textureLogo;
	private bool playForward =true;
	private int counter=0;

	Localization loc;
	// Use this for initialization
	void Start ()
	{
		loc = Localization.instance;
		
		if(loc.currentLanguage=="Chinese")
		{
			textureLogo.mainTexture = Resources.Load("TallevioLogo/Logo_Chinese") as Texture;
		}
		else
		{
			textureLogo.mainTexture = Resources.Load("TallevioLogo/Logo") as Texture;
		}

		Chartboost.CBBinding.cacheInterstitial("InApps");
		Chartboost.CBBinding.cacheInterstitial("Garage");
		Chartboost.CBBinding.cacheInterstitial("TrackSelection");
		Chartboost.CBBinding.cacheInterstitial("Help");
		Chartboost.CBBinding.cacheInterstitial("Settings");
		Chartboost.CBBinding.cacheInterstitial("Sound");
		Chartboost.CBBinding.cacheInterstitial("LocationSelection");


		// Flickering
		EventDelegate.Add(textureLogo.GetComponents<TweenPosition>()[0].onFinished, TweenFinished);
		EventDelegate.Add(textureLogo.GetComponents<TweenPosition>()[1].onFinished, TweenFinished2);
		
		StartCoroutine(Loading());	
	}
	
	void OnEnable()
	{
	}

	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Plays the second tween forward and in reverse in turn while counter is at most 4. Counter
	/// goes from 0 to 5, so five more plays follow the first reverse, and then the flicker stops.
	/// </summary>
	public void TweenFinished2()
	{
		if(counter<=4)
		{
			if(playForward)
			{
				textureLogo.gameObject.GetComponents<TweenPosition>()[1].PlayForward();
				playForward = false;
			}
			else
			{
				textureLogo.gameObject.GetComponents<TweenPosition>()[1].PlayReverse();
				playForward = true;
			}
			
			counter++;
		}
	}
	
	private void TweenFinished()
	{
		textureLogo.gameObject.GetComponents<TweenPosition>()[1].PlayReverse();
	}
	
	IEnumerator Loading()
	{
		yield return new WaitForSeconds(4.0f);
		Application.LoadLevel("HomeScreen");
	}
	
	void Hello()
	{
		
	}
}

/*
 * Splash-screen loader that caches Chartboost interstitials for eight locations, including
 * HomeScreen, then starts a coroutine. The coroutine waits four seconds and loads the HomeScreen
 * scene.
 */
using UnityEngine;
using System.Collections;
using Chartboost;

public class ScriptLoadingOld : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		CBBinding.cacheInterstitial("HomeScreen");
		CBBinding.cacheInterstitial("Garage");
		CBBinding.cacheInterstitial("InApps");
		CBBinding.cacheInterstitial("Help");
		CBBinding.cacheInterstitial("Settings");
		CBBinding.cacheInterstitial("Sound");
		CBBinding.cacheInterstitial("TrackSelection");
		CBBinding.cacheInterstitial("LocationSelection");
		
		StartCoroutine(Loading());	
	}
	
	void OnEnable()
	{
	}

	// Update is called once per frame
	void Update () {
		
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

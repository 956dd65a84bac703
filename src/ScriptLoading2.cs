using UnityEngine;
using Chartboost;

public class ScriptLoading2 : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		CBBinding.cacheInterstitial("Result");
		Invoke("Loading2", 4.0f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Loading2()
	{
		Application.LoadLevel("GameScene");
	}
}

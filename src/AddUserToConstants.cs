using UnityEngine;

public class AddUserToConstants : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	//each time a user connects will the server call this function with it's username
	public void playerConnected(string playerId)
	{
		Constants.addPlayers(playerId);
		Debug.Log("player connected: "+playerId);
	}
	//each time a user disconnects will the server call this function with it's username
	void playerDisconnected (string playerId)
	{
	}
	void OnGameScreen (string data)
	{
		Debug.Log("OnGameScreen "+data);
		Constants.AddUserOnGameScreen (data);
	}
}

/*
 * Holds multiplayer race state in static fields shared by every caller, so each method reads and
 * changes one global copy. Joined names fill the three-slot Players array, while screen arrivals
 * and end-race acknowledgements are stored as parsed integer ids so duplicates are detected by
 * value. HeighestRandom sorts OnGameScreen in place, which makes ValueIndex return a position in
 * ascending order. ResetConstants restores the lobby and race lists but leaves ranks, totalTime,
 * fastestLap and ConnectedPlayersId as they were.
 */
using UnityEngine;
using System.Collections;

public class Constants {
	public static  int TotalPlayerCount;
   public static string[] Players ={"Test1","Test2","Test3"};
	public static  int PlayerCount=0;
	public static int clientCount;
	public static ArrayList OnGameScreen=new ArrayList() ;
	public  static string UserIdentity="nil";
	public static int QuitCount=0;

	public static bool isMultiPlayerFoundMatch=false;
	public static string ColorState="nil";
	public static ArrayList EndRaceAck=new ArrayList();
	public static string[] ConnectedPlayersId;
	public static bool isConnectionSlow= true;

	public static int msgSent=0;
	public static int msgRcv=0;

	public static ArrayList	endRaceTime=new ArrayList();
	public static ArrayList	endRaceName=new ArrayList();
	public static string fastestLap= string.Empty;

	public static int[] ranks=new int[4];
	public static float[] totalTime=new float[4];

	public static bool MultiPlayerLowBandwdith = false;

	/// <summary>
	/// Ignores an id already present; otherwise writes it into slot PlayerCount, replacing a
	/// placeholder name, so with three slots PlayerCount runs from 0 to 3.
	/// </summary>
	public static void addPlayers(string PlayerId)
	{
			Debug.Log("M in Constants adding player id " + PlayerId);
			foreach (string p in Players)
			{
			if (PlayerId==p)
			{
			return;
			}
			}

		    Players[PlayerCount] = PlayerId;

			PlayerCount++;
			
	}
	
	public static int GetConnectedPlayersCount()
	{
		return ConnectedPlayersId.Length;
	}
	
	
	public static int ConnectedPlayers()
	{
		return PlayerCount;
	}

	public static int ConnectedClients()
	{
				return clientCount;
	}
	
	public static void AddClient()
	{
			clientCount++;	
	}
	
	public static void AddUserOnGameScreen(string pid)
	{
			// Ids are parsed to int so Contains matches boxed values; a non-numeric id throws
			// FormatException.
			int PID= int.Parse(pid);
			if (OnGameScreen.Contains(PID))
			{
					Debug.Log ("User Already on Game Screen");
					return ;
       		}
			Debug.Log ("User Added"+ PID);
			OnGameScreen.Add(PID);

	}

	public static void AddEndRaceACK(string pid)
	{
		int PID= int.Parse(pid);
		if (EndRaceAck.Contains(PID))
		{
			Debug.Log ("User Already on Game Screen");
		}
		else
		{
			EndRaceAck.Add(PID);

		}
	}

	
	public static int GetOnGameScreenCount()
	{
		try{
			Debug.Log ("ReturningGetOnGameScreenCount"+ OnGameScreen.Count);
			return OnGameScreen.Count;
			}
		catch
		{
					return 0;
		}
	}

	public static int GetEndRaceAckCount()
	{
		try{
			return EndRaceAck.Count;
		}
		catch
		{
			return 0;
		}
	}
	
	
	public static void AddQuitUser()
	{
			QuitCount++;
	}
	
	public static  void  ResetConstants()
	{
			Constants.Players= new string[]{"Test1","Test2","Test3"};
			Constants.PlayerCount=0;
			Constants.TotalPlayerCount = 0;
			Constants.clientCount=0;
			Constants.OnGameScreen=new ArrayList();	
			Constants.EndRaceAck=new ArrayList();	
			Constants.UserIdentity="nil";
			Constants.QuitCount=0;
			Constants.isMultiPlayerFoundMatch=false;
			msgRcv=0;
			msgSent=0;
			endRaceTime=new ArrayList();
	    	endRaceName=new ArrayList();
	}

	
	   
	public static int HeighestRandom()
	{
		// Sorting in place reorders OnGameScreen for later ValueIndex calls; e.g. {7,3,9} becomes
		// {3,7,9} and 9 is returned. An empty list makes the index -1, which throws and yields -1.
		OnGameScreen.Sort();
		try{
			    return   int.Parse(OnGameScreen[OnGameScreen.Count-1].ToString());
		   }
		catch{
				return -1;
		  }
	}

	public static int  ValueIndex(int data)
	{
		return  OnGameScreen.IndexOf(data);
	}


	public static void AddEndRaceTime(string name, string time)
{
		    Debug.Log("Name count"+endRaceName.Count);
			Debug.Log("Time count"+endRaceTime.Count);
			// Only a name's first report is kept, and endRaceTime holds [name, time] pairs in
			// arrival order.
			if (endRaceName.Contains (name))
						return;
					string[] ltime = new string[2];
					ltime[0] = name;
					ltime[1] = time;
					endRaceName.Add(name);
					endRaceTime.Add(ltime);
}
}

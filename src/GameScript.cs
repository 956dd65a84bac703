/*
 * Runs one race scene: saved preferences pick the mode, track, car, skybox and waypoint set, and
 * Start builds the scene, spawns coins and launches the StartRace countdown coroutine. Four car
 * slots are tracked in parallel arrays: slots 0–2 are the AI or networked cars and slot 3 is the
 * player. Other scripts feed lap and checkpoint progress in through SetLapCount and AddCheckCount.
 * CalculatePosition, invoked every 1.75 s, ranks the slots by laps, then by last checkpoint, then
 * by distance to the next checkpoint, and PositionUser turns that order into the on-screen place.
 * SetResultScreen ends the race, awards currency and shows the result panel 3 s later.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
[Serializable]
public class GameScript : MonoBehaviour{
public int x;
public int Y;
public int randomIndex;

public UnityScript.Lang.Array potentialWaypoints;

/// <summary>
/// Last checkpoint number per slot, held as a string; the sort methods int.Parse it, so it must
/// always hold digits, and it starts at "0".
/// </summary>
public string[] LastCheckPoint;
/// <summary>
/// Laps per slot, written through SetLapCount; this is the primary ranking key.
/// </summary>
public int[] LapCount;
/// <summary>
/// Fixed 1-based slot ids "1".."4"; each sort starts from a copy of this order.
/// </summary>
public string[] position;
/// <summary>
/// Display names per slot; GetUserPosition finds the player by the exact text "User Car" at index
/// 3.
/// </summary>
public string[] Name;
public string[] positionName;

/// <summary>
/// Copy of LapCount, sorted descending in step with pos.
/// </summary>
public int[] array ;
/// <summary>
/// Current standings: pos[k] is the 1-based slot id of the car in place k+1.
/// </summary>
public string[] pos;

public Texture2D blackOut;



public string positionfont="DigitalFont_iPad";
//GUI
public bool ShowResult;
 /// <summary>
 /// Finish order per place, passed to SetResultScreen; in single player each entry is a slot id, 3
 /// means the player and 4 means no finisher.
 /// </summary>
 public int[] ranks = new int[4];

public GameCenter GameCenterScript;
public GooglePlay GooglePlayScript;

/// <summary>
/// Checkpoint count per track index; the checkpoints are scene objects named "1" to that count.
/// </summary>
public int[] CheckPointCount;

public int SelectedTrack;
public string[] LeaderBoardId;
public GameObject AICar1;
public GameObject AICar2;
public GameObject AICar3;
public GameObject UserCar;
public GameObject[] CheckPoints;
public AICar_Script AICar1_Script;
public AICar_Script AICar2_Script;
public AICar_Script AICar3_Script;

public GUISkin Skin;





/// <summary>
/// Countdown ticks left for Count; it is reset to 4 by SetScriptVariables.
/// </summary>
public int counter;
public bool isGameActive;
public bool isGameStarted;
public bool isGameOver;

public bool isOptionOpen;

public bool[]aiCarReceOver ;

public bool isWrongWay;
private bool isReverseGear;


public Texture2D popupTexture;
public GameObject computerCarPrefabe;
public Material[] skybox;
public GameObject[] tracks;
public Vector3[] trackPositions;
public float[] trackAngles;
public GameObject[] Cars;

public Vector3 CarPosition;
public Vector3[] CarPositions;



	
public float SensitivityOffset = 1f;

    private string finishRank;
    /// <summary>
    /// Race times indexed by slot id, looked up through ranks in GetTimeById.
    /// </summary>
    public float[] totalTime = new float[4];
    private string fastestLapTime;
    private string totalLapCount;
	
	
	public bool isGamePaused;
	
	
    private Rect windowRect1 = new Rect(0, 0, Screen.width, Screen.height);
    private float coinTextOffset = 0;
    
    private string font_heading = "SecondBoldFont";
    private string font = "DigitalFont_white_iPad";
    private string font_right = "DigitalFont_white_right_iPad";
    private string font_normal = "Box_iPad";
    private string helpWindowStyle = "GameLoading_iPad";
    
    private bool showFinishWindow;
    
    public bool isNitroActive;
    
    public GameObject carGameObject;
    private Car carScript;
    
    private string finishMessage = "YOU LOST";

    
    
	public UnityScript.Lang.Array wayPoints;
	
    public GameObject coinPrefeb;
    public GameObject[] waypointContainerArray;
    private GameObject waypointContainer;
    /// <summary>
    /// Sideways offsets, one picked at random for each coin so coins sit left, centre or right of a
    /// waypoint.
    /// </summary>
    private int[] cointXAxisOffset;
    
    private bool showGamePoints;
    public Texture2D coinIconTexture;
    private float cashRewardBeforeGame;
    /// <summary>
    /// Currency per collected coin, so 3 coins give 150.
    /// </summary>
    private float coinValue = 50;
    
    /// <summary>
    /// Reward per finishing place, indexed directly by the parsed finish rank (rank 1 reads index
    /// 1), so it needs at least five entries for ranks 1–4.
    /// </summary>
    public float[] positionRewardArray;
    
    private float coinReward;
    private float positionReward;
    private float raceReward;
    private int numberOfCoinCollected;
    
    private bool isGUIActive;
    
    public int wayPointsDistance;
    public int wayPointIndex;
    public Transform wayTransform;
    public GameObject cloneCoin; 
     public Vector3 Coinposition;
     public int Coinoffset;


         //Finding Position


     public int i;
     public int j;
     public int n;
     public GameObject NextChkPoint;

     public float Distance1;
     public float Distance2;
     public string temp ;
     public int temp1;

     public int UserPosition;
     public string PositionString;
      public string[] FinalpositionName;


     //MultiPlayer
     
     public int multiPlayer; 
     public MultiPlayerCarScript ServerCarScript;
     public MultiPlayerCarScript Client1CarScript;
     public MultiPlayerCarScript Client2CarScript;
    /// <summary>
    /// Multiplayer result names and times per place, replaced by SetPositionName and
    /// SetPositionTime; empty names and zero times are treated as gaps.
    /// </summary>
    public  string[] PostionNameMultiPlayer;
    public  float[] PostionTimeMultiPlayer;

    public  MultiPlayer3Js multiScript;



    //Quit QUit

    public bool isQuitGame;
    public bool isQuiting;

    public Texture2D btnOk;
    public Texture2D btnCancel;

    //Opponent End popup
    public string OpponentName;
    public string OpponentTime;
    public bool IsOpponentRaceOver;
    public bool IsOpponentRaceOverPopUp;



    public bool IsCalculatingResults;
    public Texture2D LowBandWith;

    public UITexture tableResult;
    
    Localization loc;
    private bool showAds;
    private Dictionary<string,string> APP_IDS = new Dictionary<string, string> ();
    
    
    /// <summary>
    /// Time.timeScale is reset here because pause and the popups set it to 0, and that value
    /// carries over a scene load. GetPreference stores a missing key as 1, so with no saved
    /// "MultiPlayer" key the scene runs in multiplayer and the three AI cars are destroyed.
    /// </summary>
    public virtual void Awake()
    {
	   isGUIActive=false;
       Time.timeScale = 1;
        multiPlayer = GetPreference("MultiPlayer");
	   if(multiPlayer==1){
			Destroy(AICar1);
		   Destroy(AICar2);
		   Destroy(AICar3);
		   }

    }
    
    public virtual void SetGUIAsActive()
    {
		isGUIActive=true;
    }
    
    public virtual void Start()
    {
        
	    // The order below matters: CreateTrack sets SelectedTrack and instantiates the track
	    // before checkpoints are looked up by name, and GetWaypoints must run before
	    // GenerateCoins.
	    loc= Localization.instance;
	    
	    if(GetPreference("IsAdsRemoved")==1)
			showAds=false;
		else
			showAds=true;
		
	   // Starts the self-repeating wrong-way check, which runs once a second.
	   WrongWayAlert();
        GameCenterScript=(GameCenter) Camera.main.GetComponent("GameCenter");
	    multiScript=(MultiPlayer3Js)GameObject.Find("Multi").GetComponent(typeof(MultiPlayer3Js));
        GooglePlayScript=(GooglePlay) Camera.main.GetComponent("GooglePlay");

		
		
		//Leader board Setup

		LeaderBoardId=new String[4];
		LeaderBoardId[0]="com.welmevex.carumba.leaderboard.track1";
		LeaderBoardId[1]="com.welmevex.carumba.leaderboard.track2";
		LeaderBoardId[2]="com.welmevex.carumba.leaderboard.track3";
		LeaderBoardId[3]="com.welmevex.carumba.leaderboard.track4";
      
      
      //Default Locations
      
      LastCheckPoint = new string[4];
      LastCheckPoint[0]="0";
      LastCheckPoint[1]="0";
      LastCheckPoint[2]="0";
      LastCheckPoint[3]="0";
      
       position = new string[4];
      position[0]="1";
      position[1]="2";
      position[2]="3";
      position[3]="4";
      
      pos = new string[4];
      pos[0]="1";
      pos[1]="2";
      pos[2]="3";
      pos[3]="4";

      
      Name = new string[4];
      Name[0]="Keigo";
      Name[1]="Peter";
      Name[2]="John";
      Name[3]="User Car";
        
       LapCount = new int[4];
       LapCount[0]=0;
       LapCount[1]=0;
       LapCount[2]=0;
       LapCount[3]=0;
      
      
      
      array = new int[4];
      array[0]=0;
      array[1]=0;
      array[2]=0;
      array[3]=0;

// Standings are recomputed 0.5 s after start and then every 1.75 s until isGameOver is set.
InvokeRepeating("CalculatePosition",0.5f,1.75f);
	
	TapTextChange();
	
	Invoke("SetGUIAsActive",0.5f);
	
	 
        // In single player the player's car spawns at CarPositions[3], and this also caches
        // carScript, which many other methods call.
        if (multiPlayer == 0)
            CreateCar(3);

	CreateTrack();
        
     
	
	CheckPoints=new GameObject[CheckPointCount[SelectedTrack]];

	for(int i=0;i<CheckPointCount[SelectedTrack]; i++ )
	{
		// Checkpoint k is found by the object name "k" and stored at index k-1; a name that is not
		// found leaves a null entry.
		CheckPoints[i]=GameObject.Find((i+1).ToString());
	}

    AICar1_Script=(AICar_Script)AICar1.GetComponent("AICar_Script");
    AICar2_Script=(AICar_Script)AICar2.GetComponent("AICar_Script");
    AICar3_Script=(AICar_Script)AICar3.GetComponent("AICar_Script");


    cashRewardBeforeGame=GetCashReward();

        // Picks the waypoint container for the saved track; it uses the preference directly rather
        // than SelectedTrack, so the two must stay in agreement.
        waypointContainer=waypointContainerArray[GetPreference("SelectedTrack")];
        GetWaypoints();



         SetScriptVariables();
	   // The skybox array is indexed by the saved background number, which must stay within its
	   // length.
	   RenderSettings.skybox = skybox[GetPreference("SelectedBackground")];
		
	   string background = GetPreferenceKeyForBackground();
    
    
    
    
    Dictionary<string,string> dict = new Dictionary<string, string> ();
    dict.Add ("Background", background);
    
    
    
    
    
    aiCarReceOver=new bool[3];
    aiCarReceOver[0]=false;
    aiCarReceOver[1]=false;
    aiCarReceOver[2]=false;
    
    cointXAxisOffset=new int[3];
    cointXAxisOffset[0]=-20;
    cointXAxisOffset[1]=0;
    cointXAxisOffset[2]=20;
    
    GenerateCoins();

    // Both name tables are indexed by saved preference values, which must stay inside 0–7 and 0–6.
    string[] carNameArray=null;
    carNameArray=new string[8];
    carNameArray[0]="Raging Bird 317";
    carNameArray[1]="FireBolt 550";
    carNameArray[2]="ThunderWheels";
    carNameArray[3]="Last Resort";
    carNameArray[4]="Speed Master";
    carNameArray[5]="Dark Knight";
    carNameArray[6]="Road Hawk";
    carNameArray[7]="Ford Monster Truck";
    
    string[] carColorArray=null;
    carColorArray=new string[7];
    carColorArray[0]="blue";
    carColorArray[1]="yellow";
    carColorArray[2]="red";
    carColorArray[3]="green";
    carColorArray[4]="pink";
    carColorArray[5]="purple";
    carColorArray[6]="orange";
    
        if (multiPlayer == 0)
        {
            Dictionary<string, string> dict1 = new Dictionary<string, string>();
            dict1.Add("Car Name ", carNameArray[GetPreference("SelectedCar")]);
            dict1.Add("Car Color ", carColorArray[GetPreference("Color")]);
            dict1.Add("Acceleration Mode", GetPreferenceStringForAcceleration());
            dict1.Add("Steering Mode", GetPreferenceStringForSteering());
            dict1.Add("Track", (SelectedTrack + 1).ToString());
            dict1.Add("Location", GetPreferenceKeyForBackground());
            dict1.Add("Race Type", "Single Player");
            // Starts a timed analytics event; ResultScreen, RestartGame and single-player QuitGame
            // end it.
            LogFlurry("Race Scene Main", dict1, true);
        }

	StartCoroutine (StartRace());
	   
    }
    
   

// Reset

    public virtual void SetScriptVariables()
    {
        
        isGameStarted=false;
        numberOfCoinCollected=0;
        isGameOver=false;
        showFinishWindow=false;
        showGamePoints=false;
        counter=4;
    }





    public virtual void PauseAudio()
	{
        carScript.PauseAudio();
        
	}
	
	public virtual void ResumeAudio()
	{
        carScript.ResumeAudio();
	}
	
    public virtual void PlayButtonClickAudio()
	{
		carScript.ButtonClickListener();
	}
	
/// <summary>
/// A missing key is first saved as 1, so every integer preference read through here defaults to 1.
/// </summary>
public virtual int GetPreference(string key)
	 {
		 if(!PlayerPrefs.HasKey(key))
		 	SetPreference(key,1);
		 
		 return PlayerPrefs.GetInt(key);
	}
	
	
/// <summary>
/// Maps 0, 1 and 2 to mode names; any other value returns null.
/// </summary>
public virtual string GetPreferenceStringForAcceleration()
	{
		string acceleration=null;
		
		int selectedAcceleration=GetPreference("MANUAL_ACCELERATION");
		
		if(selectedAcceleration==0)
			acceleration="PADDLE";
		else if(selectedAcceleration==1)
			acceleration="ACCELEROMETER";
		else if(selectedAcceleration==2)
			acceleration="AUTOMATIC";
		return acceleration;
	}
	
	
	/// <summary>
	/// Only 1 and 2 are mapped, so 0 or any other value returns null.
	/// </summary>
	public virtual string GetPreferenceStringForSteering(){
		string steering=null;
		int selectedSteering=GetPreference("Control");
		
		if(selectedSteering==1)
			steering="ACCELEROMETER";
		else if(selectedSteering==2)
			steering="JOYSTICK";
		return steering;
	}
	
	/// <summary>
	/// Values 0–4 map to location names; any other value returns an empty string.
	/// </summary>
	public virtual string GetPreferenceKeyForBackground()
    {
        int selectedBackground = GetPreference("SelectedBackground");
        string keyBackground = string.Empty;
        if(selectedBackground==0)
            keyBackground="Central Park";
        else if(selectedBackground==1)
            keyBackground="Alpine";
        else if(selectedBackground==2)
            keyBackground="Grand Canyon";
        else if(selectedBackground==3)
            keyBackground="Carumba Stadium";
        else if(selectedBackground==4)
            keyBackground="Desert Mountain";
        return keyBackground;
    }
    
	
	/// <summary>
	/// The second parameter is never read and only selects this float overload; a missing key
	/// defaults to 1.0.
	/// </summary>
	public virtual float GetPreference(string key,string Float)
	 {
		 if(!PlayerPrefs.HasKey(key))
		 	SetPreference(key,1.0f);
		 
		 return PlayerPrefs.GetFloat(key);
	}
	
 	  public virtual void SetPreference(string key,int v){
		PlayerPrefs.SetInt(key,v);
	}
	  public virtual void SetPreference(string key,string v){
		PlayerPrefs.SetString(key,v);
	}
	  public virtual void SetPreference(string key,float v){
		PlayerPrefs.SetFloat(key,v);
	}
	
    
    /// <summary>
    /// The track is spawned at the origin, then moved by trackPositions and turned about Y by
    /// trackAngles, all by the saved track index.
    /// </summary>
    public virtual void CreateTrack()
    {
         SelectedTrack=GetPreference("SelectedTrack");
        GameObject track= (GameObject) Instantiate (tracks[SelectedTrack],Vector3.zero,Quaternion.identity);
        track.transform.Translate(trackPositions[SelectedTrack]);
        track.transform.Rotate(new Vector3(0,trackAngles[SelectedTrack],0));
	if(multiPlayer==0)
	{
        Dictionary<string,string> dict = new Dictionary<string, string> ();
        dict.Add ("Track", (SelectedTrack+1).ToString());
	}

    }
    
    /// <summary>
    /// Spawns the saved car prefab at the given start slot and caches its Car component. In
    /// multiplayer, the countdown is started from here, because StartRace only calls
    /// SetGameAsActive in single player.
    /// </summary>
    public virtual GameObject CreateCar(int PositionIndex)
    {
        int selectedCar= GetPreference("SelectedCar");
        carGameObject = (GameObject)Instantiate (Cars[selectedCar],CarPositions[PositionIndex],Quaternion.identity);
       carScript = (Car)carGameObject.GetComponent("Car");


        string carName = null;
        
        if (selectedCar==0)
            carName="Nissan";
        
        if (selectedCar==1)
            carName="Ferrari";
        
        if (selectedCar==2)
            carName="Porsche";
        
	if(multiPlayer==1)
	SetGameAsActive();
	
	
	return carGameObject;
    }


    public virtual GameObject GetCarObject()
    {
        return carGameObject;
    }
    
	/// <summary>
	/// Reached 4 s after SetGameAsActive and repeats every second: counter goes 4 to 3 to 2 to 1 to
	/// 0, and the fifth call, about 8 s in, sets isGameStarted.
	/// </summary>
	public virtual void Count()
	{
		if(counter<1)
		{
			isGameStarted=true;

		}
		else
		{

			counter=counter - 1;
			Invoke("Count",1);
		}
	}
	/// <summary>
	/// Invoke delays follow scaled time, so this once-a-second loop stalls while Time.timeScale is
	/// 0. Until isGameActive is set it only re-arms itself.
	/// </summary>
	public virtual void WrongWayAlert()
	{
        bool check = true;
        if (isGameActive)
        {
            if (isWrongWay == check && !isGamePaused)
                carScript.PlayWrongWayAlertClip();
            else
                carScript.StopWrongWayAlertClip();
        }
        Invoke("WrongWayAlert",1);
	}
	
/// <summary>
/// Also saves ShowHelpScreen as 0.
/// </summary>
public virtual void SetGameAsActive()
{
    carScript.GameActiveListener();
        
	Invoke("Count",4);
	isGameActive=true;
        SetPreference("ShowHelpScreen", 0);
}
	
	
	/// <summary>
	/// Each call lowers LowBandWidthDropDownSpeed by one while it is at least minus the texture
	/// height. With a height of 100 and a start of 0, the 101 calls from 0 down to -100 lower it to
	/// -101, and the next call schedules SetBannerRemoved in 10 s.
	/// </summary>
	public virtual void LowBandWidthRemoveBanner(){
		isRemovingBanner=true;
		if((0-LowBandWith.height)<=LowBandWidthDropDownSpeed )
			LowBandWidthDropDownSpeed--;
		else
			Invoke("SetBannerRemoved",10);
	}
	
public virtual void SetBannerRemoved(){
	CancelInvoke("SetBannerRemoved");
	isRemovingBanner=false;
	}

    		public int LowBandWidthDropDownSpeed;
		public bool isRemovingBanner;
		
		public UIButton buttonRestart;
		public UITexture textureCountDown;
		public UILabel labelPosition;
		public UILabel labelPositionGlowInner;
		public UILabel labelPositionGlowOuter;
		public UILabel labelBestLapTime;
		public UILabel labelCoinsCollectionCount;
		public UILabel labelRewardCount;
		public UILabel labelPlayer1;
		public UILabel labelPlayer2;
		public UILabel labelPlayer3;
		public UILabel labelPlayer4;
		public UILabel labelTime1;
		public UILabel labelTime2;
		public UILabel labelTime3;
		public UILabel labelTime4;
		public UIPanel panelRace;
		public UIPanel panelResult;
		public UITexture textureBg;
		
		public UILabel labelMultiplayerResult;
		
		public string TapText = string.Empty;
		private int testint;
		public int xx;
		public int yy;
		public string UserName;
		
		
/// <summary>
/// Fills the result panel and then, every frame until the coroutine is stopped, copies the names
/// and times for places 1–4 into the labels, so results that arrive late still appear.
/// </summary>
public virtual IEnumerator  ResultScreen()
	{
			EndTimeFlurry("Race Scene Main");
			String PostionText=null;
			int postion = 0;
			if(multiPlayer==1){
				// MultiPlayerFindUserPostion always returns 3, so postion is 4 here.
				postion =MultiPlayerFindUserPostion()+1;
				if(postion==1)
					PostionText="You Won!";
				else
					PostionText="You Lost!";
			}
			else{
				Dictionary<string,string> dict = new Dictionary<string, string> ();
				// finishRank is a 1-based place, while GetTimeById takes a 0-based place index.
				int positionUser = int.Parse(finishRank);
				dict.Add ("User Position",finishRank);
				dict.Add ("User Time",GetTimeById (positionUser-1));
				LogFlurry("Race Scene Result",dict,false);
				string SS=GetFinalUserPosition();
				// Only the first character is parsed: "2nd" gives 2, while "Last" fails to parse
				// and leaves postion at 0.
				int.TryParse(SS[0].ToString(),out postion);
			}
			
			labelBestLapTime.text= string.Empty + fastestLapTime;
			
			if(multiPlayer==0){
				
			// The custom format "0,0" has two digit places and a group separator, so 5 shows as
			// "05" and 1500 as "1,500".
			labelCoinsCollectionCount.text= string.Format("{0:0,0}",coinReward) + string.Empty;
			if(loc.currentLanguage=="Chinese")
				labelRewardCount.text = string.Format("{0:0,0}",positionReward) + " 硬币";
			else
				labelRewardCount.text = string.Format("{0:0,0}",positionReward) + " coins";
			buttonRestart.gameObject.SetActive(true);
			}
			else{
				if(loc.currentLanguage=="Chinese")
					labelRewardCount.text = string.Format("{0:0,0}",positionReward) + " 硬币";
				else
					labelRewardCount.text = string.Format("{0:0,0}",positionReward) + " coins";
				buttonRestart.gameObject.SetActive(false);
			}
			while(true)
			{
				labelPlayer1.text=GetNameById(0);
				labelPlayer2.text=GetNameById(1);
				labelPlayer3.text=GetNameById(2);
				labelPlayer4.text=GetNameById(3);
				labelTime1.text=GetTimeById(0);
				labelTime2.text=GetTimeById(1);
				labelTime3.text=GetTimeById(2);
				labelTime4.text=GetTimeById(3);
				yield return null;
			}
	}
	
  /// <summary>
  /// The countdown images take 3 + 1 + 1 + 1 + 0.2 = 6.2 s of scaled time before isGameStarted is
  /// set and live standings begin.
  /// </summary>
  public virtual IEnumerator StartRace()
    {

		if(multiPlayer==0 && !isGameActive)
			  SetGameAsActive();



		textureCountDown.mainTexture=Resources.Load("StartRace/countdown") as Texture;
		yield return new WaitForSeconds(3);
		textureCountDown.mainTexture=Resources.Load("StartRace/3") as Texture;
		yield return new WaitForSeconds(1);
		textureCountDown.mainTexture=Resources.Load("StartRace/2") as Texture;
		yield return new WaitForSeconds(1);
		textureCountDown.mainTexture=Resources.Load("StartRace/1") as Texture;
		yield return new WaitForSeconds(1);
		textureCountDown.mainTexture=Resources.Load("StartRace/go") as Texture;
		yield return new WaitForSeconds(0.2f);
		isGameStarted=true;
		StartCoroutine(PositionUser());

	}
	
/// <summary>
/// Updates the three position labels every 0.1 s; positionName is refreshed after the wait, so the
/// labels show the previous tick's order.
/// </summary>
public virtual IEnumerator  PositionUser()
	{
		bool check=true;
		while(isGameStarted==check && !isGameOver)
		{
			labelPosition.text=GetUserPosition();
			labelPositionGlowInner.text=GetUserPosition();
			labelPositionGlowOuter.text=GetUserPosition();
			yield return new WaitForSeconds(0.1f);
			positionName=GetNameByPosition();
		}
		
	}
	    
	       
  /// <summary>
  /// Only logs the event and pauses audio; PauseGame is what freezes time.
  /// </summary>
  public virtual void Pause()
	{
		LogFlurry("Race Scene Pause");
        PauseAudio();

	}
	
	public virtual void HomeMenu()
	{
		QuitGame();
	}
	
	/// <summary>
	/// Stops PositionUser and the endless ResultScreen loop before the scene reloads.
	/// </summary>
	public virtual void Restart()
	{
		StopAllCoroutines();
		RestartGame();

	}
	
	public virtual void Resume()
	{
		ResumeGame();
        carScript.PlayCarRunningAudioClip();
        carScript.PlayAudioClipForBackground();
	}
	
	public virtual void Settings()
	{
	}
	
   

    
    
/// <summary>
/// The IMGUI popups are drawn only in multiplayer and only after the race has started. All three
/// popups share window id 0.
/// </summary>
public virtual void OnGUI()

{
		if(!isGameStarted)
			return;
		
	

		if(multiPlayer==0)
			return;


		
		// Shows the everyone-left popup when no opponents remain, unless the player is quitting,
		// the race is over or an opponent has already finished.
		if(Constants.TotalPlayerCount-Constants.QuitCount<1 && !isQuiting && !isGameOver && !IsOpponentRaceOver)
			windowRect1 = GUI.Window(0,new Rect((Screen.width - popupTexture.width) / 2, (Screen.height - popupTexture.height) / 2, popupTexture.width, popupTexture.height) ,id => CreateOpponentQuitPopUp(), popupTexture, string.Empty);





		if(IsOpponentRaceOverPopUp)
		windowRect1 = GUI.Window(0,new Rect((Screen.width - popupTexture.width) / 2, (Screen.height - popupTexture.height) / 2, popupTexture.width, popupTexture.height) ,id => CreateOpponentRaceOverPopUp(), popupTexture, string.Empty);


		if(IsCalculatingResults)
		{
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),blackOut);
		windowRect1 = GUI.Window(0,new Rect((Screen.width - popupTexture.width) / 2, (Screen.height - popupTexture.height) / 2, popupTexture.width, popupTexture.height) ,id => CreateGameOverPopUp(), popupTexture, string.Empty);

		}
			Debug.Log("Constants.MultiPlayerLowBandwdith"+Constants.MultiPlayerLowBandwdith);
}


    /// <summary>
    /// Switching the text between the prompt and empty every 0.7 s makes it blink.
    /// </summary>
    public virtual void TapTextChange()
    {
        if (TapText == string.Empty)
            TapText = "Tap to Continue...";
        else
            TapText = string.Empty;
        Invoke("TapTextChange",0.7f);
    }
    
    
    
    
    /// <summary>
    /// Freezes the game and replaces the calculating popup with the opponent-finished popup.
    /// </summary>
    public virtual void SetOpponentWon(string name,string time)
    {
	    Time.timeScale = 0;
        OpponentName=name;
      OpponentTime=time;
	    IsCalculatingResults=false;
	    IsOpponentRaceOver=true;
        IsOpponentRaceOverPopUp=true;
    }
    
    
    /// <summary>
    /// Centres two buttons with a 20 px gap: for a 400 px popup and 100 px buttons, OK sits at x =
    /// (400 - 200 - 20) / 2 = 90 and Cancel at 90 + 100 + 20 = 210.
    /// </summary>
    public virtual void  CreateGameQuitPopUp()
    {
        GUI.Label(new Rect(0,0, popupTexture.width, popupTexture.height),"Do you want to quit the race","PopUp_Ipad");
        if (GUI.Button(new Rect( ((popupTexture.width - (2 * btnOk.width)-20)/2), popupTexture.height - btnOk.height-40,btnOk.width, btnOk.height), btnOk, string.Empty))
        {
            isQuitGame=false;
            QuitGame();
        }
        
        
        if (GUI.Button(new Rect( (((popupTexture.width - (2 * btnCancel.width)-20)/2) +btnCancel.width+20 ), popupTexture.height - btnCancel.height-40,btnCancel.width, btnCancel.height), btnCancel, string.Empty))
            isQuitGame=false;
    }
    
    public virtual void CreateGameOverPopUp()
    {
        GUI.Label(new Rect(0,0, popupTexture.width, popupTexture.height),"Game Over \n Tabulating result, Please wait","PopUp_Ipad");
    }
    
    /// <summary>
    /// Time is frozen on every redraw; QuitGame restores it to 1 before leaving.
    /// </summary>
    public virtual void  CreateOpponentQuitPopUp()
    {
        GUI.Label(new Rect(0,0, popupTexture.width, popupTexture.height),"All of the opponents have left the race\nReturning to main Menu","PopUp_Ipad");
        Time.timeScale = 0;
        if (GUI.Button(new Rect( ((popupTexture.width - btnOk.width-20)/2), popupTexture.height - btnOk.height-40,btnOk.width, btnOk.height), btnOk, string.Empty))
        {
            Constants.QuitCount=-2;
            QuitGame();
        }
    }
    
    /// <summary>
    /// OpponentTime must be a float string in seconds, since float.Parse throws on anything else.
    /// </summary>
    public virtual void  CreateOpponentRaceOverPopUp()
    {
        GUI.Label(new Rect(0,0, popupTexture.width, popupTexture.height),"You LOST!\n"+OpponentName+" finished the race in time "+FormatTime(float.Parse(OpponentTime)),"PopUp_Ipad");

        if (GUI.Button(new Rect( ((popupTexture.width - btnOk.width-20)/2), popupTexture.height - btnOk.height-40,btnOk.width, btnOk.height), btnOk, string.Empty))
        {
            IsOpponentRaceOverPopUp=false;
            QuitGame();
        }
        
    }
    
    
        
    public virtual void ControlOption()
    {
	     isGamePaused=false;
	     isOptionOpen=true;
    }
    
    
	

    
/// <summary>
/// Ends the race: setting isGameOver stops CalculatePosition and PositionUser and makes PauseGame
/// do nothing. totalTimes[3] must be the player's time, because it is the one posted. The result
/// panel appears 3 s later.
/// </summary>
public virtual void SetResultScreen(int[] Ranks, string rank, float[] totalTimes, string bestLap)
{

	// GetNameByPosition returns a new array each tick, so this reference keeps the standings as
	// they were when the race ended.
	FinalpositionName=positionName;
	ranks=Ranks;
	carScript.GameOverListener();
	isGameOver = true;
	finishRank = rank;
    totalTime = totalTimes;
    fastestLapTime = bestLap;

    StoreScore(FormatTime(totalTimes[3]));
	
	showFinishWindow=false;
	isNitroActive=false;
	CalculateScoreAndSave();

    textureBg.gameObject.SetActive(true);
  Invoke("ShowFinishPopUp",3);
    
}
  
  /// <summary>
  /// Splits seconds into minutes, seconds and tenths: 125.37 gives 2 minutes, 5 seconds and (1253.7
  /// mod 10) = 3.7, truncated to 3, which prints as "02 : 05 : 03".
  /// </summary>
  public virtual string FormatTime(float time){
			int intTime = (int)time;
			int minutes = intTime / 60;
			int seconds = intTime % 60;
			float fraction = time * 10;
			fraction = fraction % 10;
			return string.Format ("{0:00} : {1:00} : {2:00}", minutes, seconds, (int)fraction);
	 }
	 
	 
   /// <summary>
   /// The coin amount is shown on the result screen, but only the place reward is added to the
   /// saved balance.
   /// </summary>
   public virtual void CalculateScoreAndSave()
    {
int position = int.Parse(finishRank);
        //cash Reward
	  coinReward = GetRaceCurrencyAmount();

            positionReward=positionRewardArray[position];


            raceReward = coinReward+positionReward;

            AddVartualCurrencyAmount(positionReward);
        
    }

 //Leader Board
    
 public virtual int StoreScore (string time){
       
        Debug.Log("game"+time);
        Debug.Log("game2"+SelectedTrack);
        GooglePlayScript.PostScore(time, SelectedTrack);
        
        return 0;
    }
    
    
    
public virtual void  PostScoreAndroid(object time, object SelectedTrack)
{
    
}

	/// <summary>
	/// Finds the object named "AudioListener" by name on every call.
	/// </summary>
	public virtual void SetAudioListenerActive(bool isMuted) {
       BackgroundAudioScript audioScript = (BackgroundAudioScript)GameObject.Find("AudioListener").GetComponent("BackgroundAudioScript");
        audioScript.SetMute(isMuted);
    }
    
public virtual bool IsGameOver()
	{
		return isGameOver;
	}
	
public virtual void  SetWrongWay (bool status)
{
	isWrongWay=status;
    
}
    
public virtual bool IsWrongWay()
{
	return isWrongWay;
	
}

public virtual void  SetReverseGear (bool status)
{
	isReverseGear=status;
    
}
public virtual bool IsReverseGear()
{
	return isReverseGear;
	
}
    
public virtual bool isShowResultValue(){
    return ShowResult;
}

/// <summary>
/// Swaps the race panel for the result panel, picks the Chinese table art when that language is
/// active, and then starts the ResultScreen refresh loop.
/// </summary>
public virtual void ShowFinishPopUp(){

        if(loc.currentLanguage=="Chinese")
            tableResult.mainTexture = Resources.Load("ResultScreen/box_Chinese") as Texture2D;
        else
        tableResult.mainTexture = Resources.Load("ResultScreen/box") as Texture2D;
    textureBg.gameObject.SetActive(false);
  panelRace.gameObject.SetActive (false);
  panelResult.gameObject.SetActive (true);
	    if(showAds)
		{
			Chartboost.CBBinding.showInterstitial("Result");
			MoPubAndroid.hideBanner (false);
		}
	ShowResult=true;
	IsCalculatingResults=false;
	StartCoroutine (ResultScreen());
  carScript.FinishPopUpListener();
}



   /// <summary>
   /// Has no effect once the race is over, so the result screen cannot be frozen.
   /// </summary>
   public virtual void PauseGame()
   {
	   bool check = true;
       if( isGameOver==check)
		return;
	 isGamePaused=true;
	 Time.timeScale=0;
   }


   public virtual void ResumeGame()
   {
        LogFlurry("Click Resume");
		ResumeAudio();
		isGamePaused=false;
		Time.timeScale=1;

   }

   /// <summary>
   /// Reloads the race scene; Awake then sets Time.timeScale back to 1.
   /// </summary>
   public virtual void RestartGame()
   {
	   EndTimeFlurry("Race Scene Main");
       LogFlurry("Click Restart");
	   if(showAds)
	   MoPubAndroid.hideBanner (false);
	    showFinishWindow = false;
		isGamePaused = false;
		isGameActive=false;
		new WaitForSeconds (1);

        Application.LoadLevel("GameScene");
    }


   /// <summary>
   /// The "MultiPlayer" preference is saved as 0 so that the next race scene starts in single
   /// player, and time is unfrozen before the loading scene opens.
   /// </summary>
   public virtual void QuitGame()
   {
      bool check = true;
        isQuiting = true;
		if(multiPlayer==1){
			GameCenterMultiplayerBinding.disconnectFromMatch();
			if(ShowResult == check)
				LogFlurry("Multiplayer: Game Finished Successfully");
				else
				LogFlurry("Multiplayer: Player Disconnected");
		}
		else
		{
			LogFlurry("Click Quit");
			EndTimeFlurry("Race Scene Main");
		}
		 showFinishWindow = false;
		isGamePaused = false;
		ShowResult=false;

        SetPreference("MultiPlayer",0);
        Time.timeScale = 1;
        Application.LoadLevel ("LoadingScene");
    }
    
        
    public virtual void ShowLoader()
    {
    LoadingScript LoadingScript = (LoadingScript)Camera.main.GetComponent("LoadingScript");
LoadingScript.ShowLoader();
    }
    
    
    
//////////////Merge COINS
   
public virtual void GetWaypoints() 
    {
	   	// GetComponentsInChildren also returns the container's own Transform, which is skipped;
	   	// each child Transform is appended by writing at index length.
	   	potentialWaypoints= new UnityScript.Lang.Array(waypointContainer.GetComponentsInChildren(typeof(Transform)));
			wayPoints = new UnityScript.Lang.Array();
			
			foreach(Transform potentialWaypoint in potentialWaypoints) {
					if (potentialWaypoint != waypointContainer.transform) {
						wayPoints[wayPoints.length] = potentialWaypoint;
					}
			}
	}
	
	/// <summary>
	/// Splits the waypoint list into four equal segments and puts one coin at a random waypoint in
	/// each. With 42 waypoints the segment size is 10 and the coins are drawn from 0–9, 10–19,
	/// 20–29 and 30–39 (the integer Random.Range excludes its maximum), so waypoints 40 and 41
	/// never get a coin.
	/// </summary>
	public virtual void GenerateCoins()
	{
		RemoveCoinIfAlreadyExists();
        
        wayPointsDistance=wayPoints.length/4;
        
        for(int i=0;i<4;i++)
		{
			Coinoffset=cointXAxisOffset[UnityEngine.Random.Range(0,3)];
            wayPointIndex=wayPointsDistance*(i+1);
            randomIndex=UnityEngine.Random.Range(wayPointIndex-wayPointsDistance,wayPointIndex);
			wayTransform=wayPoints[randomIndex] as Transform;

			// The coin keeps the waypoint's z, is moved sideways by the random offset, and sits at
			// a fixed height of 4.5.
			Coinposition =new Vector3(wayTransform.position.x+Coinoffset, 4.5f,wayTransform.position.z);
			cloneCoin=(GameObject)Instantiate(coinPrefeb,Coinposition,Quaternion.identity);
			cloneCoin.name="Coin-"+i;
		}
	}
	

	/// <summary>
	/// Coins are found through the names "Coin-0" to "Coin-3" given in GenerateCoins, so each lap
	/// replaces the old set instead of adding to it.
	/// </summary>
	public virtual void RemoveCoinIfAlreadyExists()
	{
		for(int i=0;i<4;i++)
			Destroy(GameObject.Find("Coin-"+i));
	}
	
public virtual void StartLapListener()
{
	GenerateCoins();
}	
	
public virtual void CoinCollectListener()
	{
		numberOfCoinCollected++;
	}

public virtual string GetVartualCurrencyAmount()
{
	return GetCashReward().ToString();
}
	
public virtual float GetRaceCurrencyAmount()
{
	return numberOfCoinCollected*coinValue;
}

/// <summary>
/// The saved balance is created at 0 the first time it is read.
/// </summary>
public virtual float GetCashReward()
		{
	if(!(PlayerPrefs.HasKey("VartualAmount")))
	{
		PlayerPrefs.SetFloat("VartualAmount",0);
	}
	return  PlayerPrefs.GetFloat("VartualAmount");
}
	
public virtual void AddVartualCurrencyAmount(float amountAdd)
{
	float vartual=GetCashReward()+(amountAdd);
	PlayerPrefs.SetFloat("VartualAmount",vartual);
}

/// <summary>
/// Slot 0–2 is chosen from the AI or network car name; the player is matched by the spawned car's
/// runtime name. Names that match nothing are ignored.
/// </summary>
public virtual void AddCheckCount(GameObject carObject,  string lastCheckPoint)
{
    if(carObject == null)
        return;
	if(carObject.name == "AI_Car_1" || carObject.name=="Server")
		LastCheckPoint[0] = lastCheckPoint;
	
	if(carObject.name == "AI_Car_2" || carObject.name=="Client1")
		LastCheckPoint[1] = lastCheckPoint;
	
	
	if(carObject.name == "AI_Car_3" || carObject.name=="Client2")
		LastCheckPoint[2] = lastCheckPoint;
	
	if(carObject.name == carGameObject.name)
		LastCheckPoint[3]=lastCheckPoint;
}

/// <summary>
/// Only the three AI names are handled; any other name returns null.
/// </summary>
public virtual string GetLastCheckPoint(string carObject)
{
	if(carObject =="AI_Car_1"){
		return LastCheckPoint[0];
	}
	else if(carObject == "AI_Car_2"){
		return LastCheckPoint[1];
	}
	else if(carObject == "AI_Car_3"){
		return LastCheckPoint[2];
	}
	return null;
}


/// <summary>
/// LapCount is cloned so that sorting does not reorder the stored lap counts.
/// </summary>
public virtual void CalculatePosition()
{
	bool check=true;
	if(isGameOver == check)
		return;
	array =(int[]) LapCount.Clone();
	pos =SortPositionByLap(array);
	
}


/// <summary>
/// A bubble sort, descending by laps, that moves the slot ids with the lap values. It swaps only on
/// a strict less-than, so cars with equal laps keep their slot order. Laps [1,2,1,0] become
/// [2,1,1,0] with pos "2","1","3","4".
/// </summary>
public virtual string[] SortPositionByLap(int[] array)
{
	
	
		pos =(string[]) position.Clone();
		
		n = array.Length;      // number of elements

        for (i=0 ; i < n ; i = i+1)
        {
            for (j=0 ; j < n-1 ; j = j+1)
            {
                // compare two adjacent elements

                if (array[j] < array[j+1])
                {
                    // swap them
                    temp1   = array[j+1];      
                    temp=pos[j+1];

                    array[j+1] = array[j];     
                    pos[j+1]= pos[j];

                    array[j]   = temp1;

                    pos[j]= temp;

                }
            }
        }	
	
	SortPositionByLastCheckPoint(array);
	return pos;
}


/// <summary>
/// Within a run of equal laps, a car with a lower checkpoint number is moved behind its neighbour.
/// For example, if slots 1 and 3 both have 1 lap with checkpoints "2" and "5", slot 3 moves ahead.
/// </summary>
public virtual void SortPositionByLastCheckPoint(int[] array)
{
		for (j=0 ; j < array.Length ; j++)
	{
		for (i=0 ; i < array.Length-1 ; i = i+1)
        {

                  if(array[i] == array[i+1])
					{
						if(int.Parse(LastCheckPoint[int.Parse(pos[i])-1]) < int.Parse(LastCheckPoint[int.Parse(pos[i+1])-1]))
						{
							// swap them
							temp=pos[i];
					
							pos[i]=pos[i+1];
					
							pos[i+1]= temp;
						}
					}
        }
	}

	SortPositionByDistance(array);
}



/// <summary>
/// When neighbours also share a checkpoint, the one closer to the next checkpoint moves ahead; a
/// failed lookup returns +infinity, which places that car behind.
/// </summary>
public virtual void SortPositionByDistance(int[] array)
{
		for (j=0 ; j < array.Length ; j++)
	{
		for ( i = 0 ; i < array.Length-1 ; i = i+1)
        {

                  if(array[i] == array[i+1]){
					  if(LastCheckPoint[int.Parse(pos[i])-1]==LastCheckPoint[int.Parse(pos[i+1])-1]){
						
						NextChkPoint=NextCheckPoint(LastCheckPoint[int.Parse(pos[i])-1]);
						Distance1 =  GetDistance (i,NextChkPoint);
						Distance2 =  GetDistance (i+1,NextChkPoint);
						if( Distance1 > Distance2 )
						{
							// swap them
							temp=pos[i];
					
							pos[i]=pos[i+1];
					
							pos[i+1]= temp;
						}
						
						}
					}
        }
	}
}

/// <summary>
/// Uses the slot id at place i: slot 4 is the player's car, and the others are the AI scripts or,
/// in multiplayer, the "Server", "Client1" and "Client2" scripts, found once and then cached. Any
/// exception is logged and the result falls through to +infinity.
/// </summary>
public virtual float GetDistance (int i,GameObject nextCheckPoint)
{
	try
	{
        if (int.Parse(pos[i])-1==3)
        {
            return  carScript.GetDistance(nextCheckPoint.transform);
        }
        if(multiPlayer==0)
        {
		if(int.Parse(pos[i])-1==0)
		{
			return AICar1_Script.GetDistance(nextCheckPoint.transform);
		}
		
		else if(int.Parse(pos[i])-1==1)
		{
			return AICar2_Script.GetDistance(nextCheckPoint.transform);
		}
		
		else if(int.Parse(pos[i])-1==2)
		{
			return AICar3_Script.GetDistance(nextCheckPoint.transform);
		}
        }
        else
        {
            if(int.Parse(pos[i])-1==0)
		{
                if(ServerCarScript==null){

                   GameObject car1= GameObject.Find("Server");
                    ServerCarScript=(MultiPlayerCarScript)car1.GetComponent("MultiPlayerCarScript");
                }
                
			return ServerCarScript.GetDistance(nextCheckPoint.transform);
		}
		
		else if(int.Parse(pos[i])-1==1)
		{
            
        if(Client1CarScript==null){
                   GameObject car2= GameObject.Find("Client1");
                  
                    Client1CarScript=(MultiPlayerCarScript)car2.GetComponent("MultiPlayerCarScript");
                }
			return Client1CarScript.GetDistance(nextCheckPoint.transform);
		}
		
		else if(int.Parse(pos[i])-1==2)
		{
			if(Client2CarScript==null){
                    GameObject car3=GameObject.Find("Client2");  
                    Client2CarScript=(MultiPlayerCarScript)car3.GetComponent("MultiPlayerCarScript");
                }
                return Client2CarScript.GetDistance(nextCheckPoint.transform);
		}
        }
    
}
		catch(Exception e)
		{
			Debug.Log("Error in DisTance"+e.Message);
		}
	return float.PositiveInfinity;
}

 /// <summary>
 /// Checkpoint k sits at index k-1, so CheckPoints[index] is the following checkpoint. With 10
 /// checkpoints, "4" gives checkpoint 5, "10" wraps to checkpoint 1, and "0" also gives checkpoint
 /// 1.
 /// </summary>
 public virtual GameObject NextCheckPoint (string checkPoint)
{
	
	int index =int.Parse(checkPoint);
	
	if(index == CheckPointCount[SelectedTrack])
	{
		return CheckPoints[0];
	}
	
	return CheckPoints[index];
}


/// <summary>
/// Index uses the same slot numbering as LastCheckPoint, with 3 for the player.
/// </summary>
public virtual void SetLapCount(int Index,int Val)
{
	LapCount[Index]=Val;
}

/// <summary>
/// Returns a new array of the four names in current place order, built from the 1-based ids in pos.
/// </summary>
public virtual string[] GetNameByPosition()
{
	string[] positionedName = new string[4];
	
	
	for(int i=0; i<pos.Length;i++)
		positionedName[i] = string.Empty;
	
	for(int i=0; i<4;i++)
	positionedName[i]=Name[int.Parse(pos[i])-1] ;
	
	return positionedName;

}

/// <summary>
/// If "User Car" is not found, the UserPosition and PositionString left from the last call are
/// returned. In multiplayer, "---" is shown until the player passes a first checkpoint.
/// </summary>
public virtual string GetUserPosition(){
	
	for(int i = 0; i<positionName.Length;i++)
	{
		if(positionName[i]=="User Car")
			UserPosition=i+1;
	}
	
	 if(multiPlayer==1 && LastCheckPoint[3] == "0")
		return "---";
	
	if(UserPosition==1)
		PositionString ="1/4";
	
	if(UserPosition==2)
		PositionString ="2/4";
	
	if(UserPosition==3)
		PositionString ="3/4";
	
	if(UserPosition==4)
		PositionString ="4/4";
	
	return PositionString;
}

/// <summary>
/// Reads the snapshot taken at the finish and gives "1st", "2nd", "3rd" or "Last".
/// </summary>
public virtual string GetFinalUserPosition()
{
	for(int i = 0; i<positionName.Length;i++)
	{
		if(FinalpositionName[i]=="User Car")
			UserPosition=i+1;


	
	}

	
	if(UserPosition==1)
		PositionString ="1st";
	
	if(UserPosition==2)
		PositionString ="2nd";
	
	if(UserPosition==3)
		PositionString ="3rd";
	
	if(UserPosition==4)
		PositionString ="Last";
	
	return PositionString;

}


//Multiplayer
public virtual int MultiPlayerFindUserPostion(){
	return 3;
}
/// <summary>
/// In single player, a rank of 4 gives the placeholder, and slot 3 shows the platform user name, or
/// "Me" when not signed in. In multiplayer, empty entries are skipped forward, so later names move
/// up; running past the end throws, which is caught and gives the placeholder.
/// </summary>
public virtual string GetNameById(int index) 
{
        if(multiPlayer==0)
        {
    string userName="- - - - -";
		if(ranks[index]!=4)
		{
        userName=Name[ranks[index]];

		if(ranks[index]==3)
        {
            userName=GooglePlayScript.GetUserName();
            if(!GooglePlayScript.IsAuthenticated())
			userName="Me";
		}
		}
        return userName;
        }
        else
        {
            string userName;
	        try{
        while(PostionNameMultiPlayer[index]==string.Empty)
        {
            index++;
        }
		userName=PostionNameMultiPlayer[index];
        }
	        catch(System.Exception e1)
	        {
		        userName="- - - - -";
	        }
        return userName;
        }
}


	
	/// <summary>
	/// Single player uses the slot id to index totalTime, and 4 gives the dash placeholder.
	/// Multiplayer skips zero times the same way GetNameById skips empty names.
	/// </summary>
	public virtual string GetTimeById(int index){
		if(multiPlayer==0)
		{
		int id =int.Parse(ranks[index].ToString());
		string time = null;
		if(id==4)
		{
			time="-- : -- : --";
			return time;
		}
		else{
			time=FormatTime(totalTime[id]);
			return time;
		}
		}
		else
		
		{
            string userTime;
			try{
        while(PostionTimeMultiPlayer[index]==0)
        {
            index++;
        }
		userTime=FormatTime(PostionTimeMultiPlayer[index]);
        }
			catch(System.Exception e1)
			{
				userTime="-- : -- : --";
			}
        return userTime;
		}

	}
	
	
	/// <summary>
	/// Keeps the caller's array rather than a copy.
	/// </summary>
	public virtual void SetPositionName(string[] PositionName){
		PostionNameMultiPlayer=PositionName;
	}
	public virtual void SetPositionTime(float[] PositionTime){
		PostionTimeMultiPlayer=PositionTime;
	}
	
	
	public virtual void OnControlOptionWindow()
	{
        GUI.skin=Skin;
   }
	
	/// <summary>
	/// Sends an untimed analytics event; the overload below can also send parameters and start a
	/// timed one.
	/// </summary>
	public virtual void LogFlurry(string eventName)
	{
		FlurryAndroid.logEvent(eventName, false);
	}
	
	public virtual void LogFlurry(string eventName, Dictionary<string,string> dict, bool timed)
	{
		FlurryAndroid.logEvent(eventName, dict, timed);
	}
	
	public virtual void EndTimeFlurry(string eventName)
	{
		FlurryAndroid.endTimedEvent(eventName);
	}
	
   
	public virtual void Main()
{}
}

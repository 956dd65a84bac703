/*
 * Counts laps and times the race at the finish-line trigger, pushing the values to the race panel
 * labels and GameScript. Update starts the first lap once the game begins, tracks lap and race
 * time, and writes the time and laps to the labels each frame. OnTriggerEnter maps plates by name
 * to three opponent slots (0-2) or the player. Opponents only advance counters, while valid player
 * crossings record lap times. After the final lap, results go to GameScript in single player or to
 * Constants in multiplayer. Slot 3 of Ranks, totalTime and GameScript's lap counts is the
 * player's.
 */
using System;
using UnityEngine;

[Serializable]
public class FinishLineScript : MonoBehaviour
{
    private GameScript gameScript;

    private bool once = true;

    /// <summary>
    /// Finishing order: entry n holds the slot (0-2 opponents, 3 player) that finished n-th. Start
    /// fills every entry with 4 to mark places not yet taken.
    /// </summary>
    private int[] Ranks = new int[4];

    /// <summary>
    /// Player's current lap, starting at 1. It is clamped back to totalLapCount after the final
    /// crossing.
    /// </summary>
    private int lapCount;

    /// <summary>
    /// Time.time when the current lap began; 0 means the race timer has not started.
    /// </summary>
    private float startTime;

    private float ellapsedTime;

    private int totalLapCount = 3;

    public GUISkin Skin;

    private bool isWrongWayState;

    /// <summary>
    /// Time.time at race start. It is the base for the running time shown and for opponents' finish
    /// times.
    /// </summary>
    private float startingTime;

    private float timeSpend;

    /// <summary>
    /// 0 means no lap has been recorded yet.
    /// </summary>
    private float fastestLapTime;

    /// <summary>
    /// Race time per slot. Slot 3 is the player's sum of lap times; opponent entries are the time
    /// since race start when they finish.
    /// </summary>
    private float[] totalTime = new float[4];

    public int[] lapCounterArray;

    /// <summary>
    /// Number of finishers so far, which is also the next free index in Ranks.
    /// </summary>
    private int finishRank;

    public Texture2D lapTextBackground;

    public Texture2D timeTextBackground;

    private string totalTimeString;

    /// <summary>
    /// Divisor for the background texture size in DisplayTime; it becomes 1.75 on a 480-wide
    /// screen.
    /// </summary>
    private float sizeFactor = 1;

    private string font = "DigitalFont_iPad";

    private int top;

    private int left = -5;

    public int intTime;

    public int minutes;

    public int seconds;

    public float fraction;

    public string timeText;

    /// <summary>
    /// MultiPlayer preference. A value of 1 limits the race to one lap; 0 enables single-player
    /// ranking and the nitro unlock.
    /// </summary>
    public int multiPlayer;

    /// <summary>
    /// Set when the player finishes; from then on Update calls SendEndRaceMsg every frame.
    /// </summary>
    public bool isSendingEndRaceMsg;

    private GameObject panelRace;

    private UILabel labelLap;

    private UILabel labelLapGlowOuter;

    private UILabel labelLapGlowInner;

    private UILabel labelTimeMinute;

    private UILabel labelTimeSecond;

    private UILabel labelTimeFraction;

    private UILabel labelTimeMinuteGlowInner;

    private UILabel labelTimeSecondGlowInner;

    private UILabel labelTimeFractionGlowInner;

    private UILabel labelTimeMinuteGlowOuter;

    private UILabel labelTimeSecondGlowOuter;

    private UILabel labelTimeFractionGlowOuter;

    /// <summary>
    /// Opponent lap counts by slot; only indices 0 to 2 exist in lapCounterArray.
    /// </summary>
    public virtual int GetLapCount(int index)
    {
        return lapCounterArray[index];
    }

    public virtual int GetCurrentLap()
    {
        return lapCount;
    }

    public virtual void Start()
    {
        gameScript = (GameScript)GameObject.Find("UIGameObject").GetComponent("GameScript");
        panelRace = GameObject.Find("Root2DRace").transform.FindChild("Camera").FindChild("PanelRace").gameObject;
        labelLap = (UILabel)panelRace.transform.FindChild("AnchorTop").FindChild("PanelTop").FindChild("LabelLap").GetComponent(typeof(UILabel));
        labelLapGlowOuter = (UILabel)panelRace.transform.FindChild("AnchorTop").FindChild("PanelTop").FindChild("LabelLapGlowOuter").GetComponent(typeof(UILabel));
        labelLapGlowInner = (UILabel)panelRace.transform.FindChild("AnchorTop").FindChild("PanelTop").FindChild("LabelLapGlowInner").GetComponent(typeof(UILabel));
        labelTimeMinute = (UILabel)panelRace.transform.FindChild("AnchorTop").FindChild("PanelTop").FindChild("PanelTime").FindChild("LabelTimeMinute").GetComponent(typeof(UILabel));
        labelTimeSecond = (UILabel)panelRace.transform.FindChild("AnchorTop").FindChild("PanelTop").FindChild("PanelTime").FindChild("LabelTimeSecond").GetComponent(typeof(UILabel));
        labelTimeFraction = (UILabel)panelRace.transform.FindChild("AnchorTop").FindChild("PanelTop").FindChild("PanelTime").FindChild("LabelTimeFraction").GetComponent(typeof(UILabel));
        labelTimeMinuteGlowInner = (UILabel)panelRace.transform.FindChild("AnchorTop").FindChild("PanelTop").FindChild("PanelTime").FindChild("LabelTimeMinuteGlowInner").GetComponent(typeof(UILabel));
        labelTimeSecondGlowInner = (UILabel)panelRace.transform.FindChild("AnchorTop").FindChild("PanelTop").FindChild("PanelTime").FindChild("LabelTimeSecondGlowInner").GetComponent(typeof(UILabel));
        labelTimeFractionGlowInner = (UILabel)panelRace.transform.FindChild("AnchorTop").FindChild("PanelTop").FindChild("PanelTime").FindChild("LabelTimeFractionGlowInner").GetComponent(typeof(UILabel));
        labelTimeMinuteGlowOuter = (UILabel)panelRace.transform.FindChild("AnchorTop").FindChild("PanelTop").FindChild("PanelTime").FindChild("LabelTimeMinuteGlowOuter").GetComponent(typeof(UILabel));
        labelTimeSecondGlowOuter = (UILabel)panelRace.transform.FindChild("AnchorTop").FindChild("PanelTop").FindChild("PanelTime").FindChild("LabelTimeSecondGlowOuter").GetComponent(typeof(UILabel));
        labelTimeFractionGlowOuter = (UILabel)panelRace.transform.FindChild("AnchorTop").FindChild("PanelTop").FindChild("PanelTime").FindChild("LabelTimeFractionGlowOuter").GetComponent(typeof(UILabel));
        isWrongWayState = false;
        // Holds opponent slots only, because the player's laps are kept in lapCount.
        lapCounterArray = new int[3];
        lapCounterArray[0] = 0;
        lapCounterArray[1] = 0;
        lapCounterArray[2] = 0;
        // Resets all four GameScript lap counters, including slot 3 for the player.
        gameScript.SetLapCount(0, 0);
        gameScript.SetLapCount(1, 0);
        gameScript.SetLapCount(2, 0);
        gameScript.SetLapCount(3, 0);
        totalTime[0] = 0;
        totalTime[1] = 0;
        totalTime[2] = 0;
        totalTime[3] = 0;
        Ranks[0] = 4;
        Ranks[1] = 4;
        Ranks[2] = 4;
        Ranks[3] = 4;
        finishRank = 0;
        // A 480-wide screen gets a larger scale divisor, a smaller font and tighter label offsets
        // for DisplayTime.
        if (Screen.width == 480)
        {
            sizeFactor = 1.75f;
            font = "DigitalFont_iPhone";
            top = 3;
            left = -3;
        }
        // A missing MultiPlayer key is stored as 0, so single player is the default.
        multiPlayer = GetPreference("MultiPlayer");
        if (multiPlayer == 1)
        {
            totalLapCount = 1;
        }
    }

    /// <summary>
    /// Awake runs before Start, so lapCount is already 1 when Start and Update first read it.
    /// </summary>
    public virtual void Awake()
    {
        lapCount = 1;
    }

    public virtual void DisplayTime()
    {
        // Draws the time box at the top right, placed by subtracting the scaled texture width from
        // the screen width.
        GUI.DrawTexture(
            new Rect(
                Screen.width - timeTextBackground.width / sizeFactor,
                10,
                timeTextBackground.width / sizeFactor,
                timeTextBackground.height / sizeFactor),
            timeTextBackground);
        GUI.Label(
            new Rect(
                Screen.width - (timeTextBackground.width / sizeFactor - 6 + left),
                15 + top,
                timeTextBackground.width / sizeFactor,
                timeTextBackground.height / sizeFactor),
            totalTimeString,
            (GUIStyle)font);
    }

    /// <summary>
    /// Splits seconds into minutes, seconds and tenths. Example: 75.37 gives 1 minute and 15
    /// seconds, and 753.7 % 10 = 3.7 truncates to 3, so the result is 01 : 15 : 03.
    /// </summary>
    public virtual string FormatTime(float time)
    {
        int wholeSeconds = (int) time;
        int minutePart = wholeSeconds / 60;
        int secondPart = wholeSeconds % 60;
        float fractionPart = time * 10;
        fractionPart %= 10;
        return String.Format("{0:00} : {1:00} : {2:00}", minutePart, secondPart, (int) fractionPart);
    }

    public virtual void CurrentTime(float time)
    {
        int wholeSeconds = (int) time;
        int minutePart = wholeSeconds / 60;
        int secondPart = wholeSeconds % 60;
        float fractionPart = time * 10;
        fractionPart %= 10;
        string timeString = String.Format("{0:00} : {1:00} : {2:00}", minutePart, secondPart,
            (int) fractionPart);
        // Splitting on ':' keeps the spaces around each part, such as "01 " and " 15 ". The same
        // text goes to the main, inner-glow and outer-glow labels.
        string[] parts = timeString.Split(':');
        labelTimeMinute.text = parts[0];
        labelTimeSecond.text = parts[1];
        labelTimeFraction.text = parts[2];
        labelTimeMinuteGlowInner.text = parts[0];
        labelTimeSecondGlowInner.text = parts[1];
        labelTimeFractionGlowInner.text = parts[2];
        labelTimeMinuteGlowOuter.text = parts[0];
        labelTimeSecondGlowOuter.text = parts[1];
        labelTimeFractionGlowOuter.text = parts[2];
    }

    public virtual void Update()
    {
        if (gameScript.isGameStarted && !gameScript.isGameOver)
        {
            // On the first started frame, this begins lap one and records the race start.
            if (startTime == 0)
            {
                StartLap();
                startingTime = Time.time;
            }
            // While results are being calculated, both clocks hold their last values.
            if (!gameScript.IsCalculatingResults)
            {
                ellapsedTime = Time.time - startTime;
                timeSpend = Time.time - startingTime;
            }
        }
        // Runs every frame, even before the start or after game over, so the panel keeps showing
        // the last timeSpend.
        CurrentTime(timeSpend);
        labelLap.text = lapCount.ToString() + "/" + totalLapCount.ToString();
        labelLapGlowOuter.text = lapCount.ToString() + "/" + totalLapCount.ToString();
        labelLapGlowInner.text = lapCount.ToString() + "/" + totalLapCount.ToString();
        if (isSendingEndRaceMsg)
        {
            SendEndRaceMsg();
        }
    }

    public virtual void SendEndRaceMsg()
    {
        // Broadcasts RaceEnd with this object's name and the player's total time. It repeats every
        // frame until the acknowledgement count equals the player count, and msgSent counts each
        // send.
        if (Constants.GetEndRaceAckCount() != Constants.TotalPlayerCount)
        {
            GameCenterMultiplayerBinding.sendMessageToAllPeers(
                "Multi",
                "RaceEnd",
                name + "," + totalTime[3].ToString(),
                true);
            Constants.msgSent++;
        }
    }

    public virtual void StartLap()
    {
        gameScript.StartLapListener();
        // startTime is reset after the listener call, so later ellapsedTime values measure from
        // this moment.
        startTime = Time.time;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        Debug.Log(" Fnisih line triger" + other.name);
        // Plates are matched by object name. Single-player AI plates and multiplayer peer plates
        // share slots 0-2, and Plate is the local player's car.
        if (other.name == "AI_Plate_1" || other.name == "ServerCarPlate")
        {
            HandleAICarFinishLine(0);
        }
        if (other.name == "AI_Plate_2" || other.name == "Client1CarPlate")
        {
            HandleAICarFinishLine(1);
        }
        if (other.name == "AI_Plate_3" || other.name == "Client2CarPlate")
        {
            HandleAICarFinishLine(2);
        }
        if (other.name == "Plate")
        {
            HandleUserCarFinishLine();
        }
    }

    public virtual void HandleAICarFinishLine(int id)
    {
        // Every crossing adds a lap for the slot. In single player, reaching exactly totalLapCount
        // records the slot's rank, marks its race over in GameScript and stores its time since
        // race start. Multiplayer opponents only get their counter updated.
        lapCounterArray[id]++;
        Debug.Log("HandleAICarFinishLine  = " + id);
        gameScript.SetLapCount(id, lapCounterArray[id]);
        if (multiPlayer == 0)
        {
            if (lapCounterArray[id] == totalLapCount)
            {
                Ranks[finishRank] = id;
                finishRank++;
                gameScript.aiCarReceOver[id] = true;
                totalTime[id] = Time.time - startingTime;
            }
        }
        else
        {
            Debug.Log("Multi Player user race End");
        }
    }

    public virtual void HandleUserCarFinishLine()
    {
        // A lap counts only if the car is not reversing or going the wrong way now, was not in
        // that state at the previous crossing, and the race has not ended. Example: reversing back
        // over the line and then driving forward again counts neither crossing.
        if (!gameScript.IsReverseGear() && !gameScript.IsWrongWay() &&
            !isWrongWayState && once)
        {
            if (fastestLapTime == 0)
            {
                fastestLapTime = ellapsedTime;
            }
            else if (ellapsedTime < fastestLapTime)
            {
                fastestLapTime = ellapsedTime;
            }
            // The player's total is the sum of counted lap times, not the time since race start.
            totalTime[3] = totalTime[3] + ellapsedTime;
            StartLap();
            // GameScript receives the lap just completed, before lapCount moves on to the next
            // lap.
            gameScript.SetLapCount(3, lapCount);
            lapCount++;
        }
        // Remembered for the next crossing of the line.
        if (gameScript.IsReverseGear() || gameScript.IsWrongWay())
        {
            isWrongWayState = true;
        }
        else
        {
            isWrongWayState = false;
        }
        // Reaching lap 2 in single player turns nitro on.
        if (lapCount == 2 && multiPlayer == 0)
        {
            gameScript.isNitroActive = true;
        }
        // After the final counted lap, lapCount is totalLapCount + 1. The player then takes the
        // next rank slot and the lap display is clamped. Example: with one opponent already
        // finished, Ranks[1] becomes 3 and finishRank becomes 2, which is the position passed on.
        if (lapCount == totalLapCount + 1)
        {
            Ranks[finishRank] = 3;
            finishRank++;
            lapCount = totalLapCount;
            // Caps the finishing position at 4.
            if (finishRank > 4)
            {
                finishRank = 4;
            }
            if (once)
            {
                if (multiPlayer == 0)
                {
                    gameScript.SetResultScreen(
                        Ranks,
                        finishRank.ToString(),
                        totalTime,
                        FormatTime(fastestLapTime));
                }
                else
                {
                    // In multiplayer, results go into Constants instead of opening the result
                    // screen here.
                    Constants.ranks = Ranks;
                    Constants.totalTime = totalTime;
                    Debug.Log("finish rank" + finishRank.ToString());
                    Constants.fastestLap = FormatTime(fastestLapTime);
                }
                // Starts the per-frame RaceEnd broadcast in Update, and clearing once stops any
                // further lap counting.
                isSendingEndRaceMsg = true;
                once = false;
            }
        }
    }

    public virtual int GetPreference(string key)
    {
        // In this class a missing key defaults to 0, while the other helpers here default to 1.
        if (!PlayerPrefs.HasKey(key))
        {
            SetPreference(key, 0);
        }
        return PlayerPrefs.GetInt(key);
    }

    public virtual void SetPreference(string key, int v)
    {
        PlayerPrefs.SetInt(key, v);
    }
}

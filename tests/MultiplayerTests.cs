/*
 * Exercises the multiplayer parts through the static Constants store, server calls sent to the
 * Multi object, the connection speed test and a two-player race. Constants is static and outlives
 * a scene reset, so tests that depend on its contents call ResetConstants first. It keeps the
 * first report from each player and ignores repeats, and resetting restores the three placeholder
 * players.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MultiplayerTests
{
    [Fact]
    public void ServerCallsFillPlayerSlotsAndScreenIdsOnce()
    {
        Constants.ResetConstants();
        Play.Home();
        // Connecting the same name twice fills only one slot, so two slots are taken and the third
        // keeps its placeholder.
        Play.Type("send Multi playerConnected Alice", "send Multi playerConnected Alice", "send Multi playerConnected Bob");
        Assert.Equal(new[] { "Alice", "Bob", "Test3" }, Constants.Players);
        Assert.Equal(2, Constants.ConnectedPlayers());
        // Screen ids 7, 3, 7 and 9 count as three, with 9 the highest; the test expects
        // ValueIndex(7) to return 1.
        Play.Type("send Multi OnGameScreen 7", "send Multi OnGameScreen 3", "send Multi OnGameScreen 7", "send Multi OnGameScreen 9");
        Assert.Equal(3, Constants.GetOnGameScreenCount());
        Assert.Equal(9, Constants.HeighestRandom());
        Assert.Equal(1, Constants.ValueIndex(7));
    }

    [Fact]
    public void ConstantsKeepFirstReportsAndResetRestoresTheLobby()
    {
        Constants.ResetConstants();
        Constants.addPlayers("Alice");
        Constants.AddEndRaceACK("4");
        Constants.AddEndRaceACK("4");
        Constants.AddEndRaceTime("Bob", "61.2");
        Constants.AddEndRaceTime("Bob", "70.0");
        Assert.Equal(1, Constants.GetEndRaceAckCount());
        // Each end-race time entry is a string array with the time at index 1; only the first time
        // reported for a player is kept.
        Assert.Equal("61.2", ((string[])Constants.endRaceTime.Cast<object>().Single())[1]);
        // With no screen ids reported, the highest value is -1.
        Assert.Equal(-1, Constants.HeighestRandom());
        Constants.ResetConstants();
        Assert.Equal(new[] { "Test1", "Test2", "Test3" }, Constants.Players);
        Assert.Equal(0, Constants.GetEndRaceAckCount() + Constants.endRaceName.Count + Constants.ConnectedPlayers());
    }

    [Fact]
    public void SplashShowsTheConnectingPopupWithTheSlowWarning()
    {
        Play.Home();
        Assert.False(Commands.All().Single(g => g.name == "PanelPopUpMultiPlayer").activeSelf);
        // Both flags are raised for a single frame, then the match flag is cleared; the popup
        // stays open with its slow-connection warning.
        Constants.isMultiPlayerFoundMatch = true;
        Constants.isConnectionSlow = true;
        Host.Step();
        Constants.isMultiPlayerFoundMatch = false;
        Assert.True(Play.Open("PanelPopUpMultiPlayer"));
        Assert.Contains("low-bandwidth", Play.Text("LabelMultiPlayer"));
    }

    [Fact]
    public void SpeedTestDownloadsFromThisMachineAndRatesTheConnection()
    {
        Play.Home();
        var speed = Play.Object("Multi").GetComponent<DownloadSpeedTest>();
        Assert.Equal("127.0.0.1", speed.pingAddress);
        Assert.StartsWith("file://", speed.url);
        // Steps frames with a 5 ms pause until the download has a timing, giving up after 1000
        // frames.
        for (int frame = 0; frame < 1000 && speed.EllapesTime == 0; frame++)
        {
            System.Threading.Thread.Sleep(5);
            Host.Step();
        }
        // One more frame runs before the connection rating is read.
        Host.Step();
        Assert.True(speed.EllapesTime > 0);
        // The connection counts as slow when 101 divided by the elapsed time is under 1536; for
        // example 0.1 seconds gives 1010, which is slow.
        Assert.Equal(101 / speed.EllapesTime < 1536, Constants.isConnectionSlow);
    }

    [Fact]
    public void RemoteCarMovesByServerCallsAndCountsInPositions()
    {
        Play.Fresh();
        PlayerPrefs.SetInt("MultiPlayer", 1);
        Host.LoadScene("GameScene");
        // Server calls set the remote car's x, z and rotation w directly.
        Play.Type("send Multi UpdateX 12.5", "send Multi UpdateZ -3", "send Multi UpdateRotationW 0.5");
        var server = GameObject.Find("Server").transform;
        Assert.Equal(new Vector3(12.5f, 0, -3), server.position);
        Assert.Equal(0.5f, server.rotation.w);
        var checkpoint = GameObject.Find("1").transform;
        // The remote car's checkpoint distance is expected to equal the straight-line distance
        // between the two positions.
        Assert.Equal(Vector3.Distance(checkpoint.position, server.position), server.GetComponent<MultiPlayerCarScript>().GetDistance(checkpoint));
    }

    [Fact]
    public void MultiplayerRaceIsOneLapSendsRaceEndAndQuitsWhenOpponentsLeave()
    {
        Constants.ResetConstants();
        // Two players make the race end once both acknowledgements below have arrived.
        Constants.TotalPlayerCount = 2;
        Play.Fresh();
        PlayerPrefs.SetInt("MultiPlayer", 1);
        Host.LoadScene("GameScene");
        var game = Play.Object("UIGameObject").GetComponent<GameScript>();
        game.CreateCar(3);
        Play.Type("wait 6.5");
        // A multiplayer race has no AI cars, one lap, and a quit popup in place of pause.
        Assert.Null(GameObject.Find("AI_Car_1"));
        Assert.Equal("1/1", Play.Text("LabelLap"));
        Assert.True(Play.Open("QuitPopUp") && !Play.Open("Pause"));
        Play.Type("wait 5", "trigger FinishLine Plate", "wait 0.1");
        // Crossing the finish line broadcasts the race end to all peers.
        int sent = Play.Log.Count(l => l.StartsWith("GameCenter: to all peers Multi.RaceEnd(FinishLine,"));
        Assert.True(sent > 0);
        // After acknowledgements from both players the broadcasts stop, so the count stays the
        // same over the next half second.
        Constants.AddEndRaceACK("1");
        Constants.AddEndRaceACK("2");
        Play.Type("wait 0.1");
        sent = Play.Log.Count(l => l.StartsWith("GameCenter: to all peers Multi.RaceEnd"));
        Play.Type("wait 0.5");
        Assert.Equal(sent, Play.Log.Count(l => l.StartsWith("GameCenter: to all peers Multi.RaceEnd")));
        // Two quits make the game draw its popup window; clicking at (600, 300) disconnects, loads
        // the loading scene and clears the multiplayer preference.
        Constants.AddQuitUser();
        Constants.AddQuitUser();
        Play.Type("wait 0.1");
        Assert.Contains(Host.GuiDrawn, d => d.StartsWith("window 0 popupTexture"));
        Play.Type("gui 600 300", "wait 0.1");
        Assert.True(Play.Logged("GameCenter: disconnected from match"));
        Assert.Equal("LoadingScene", Host.Scene);
        Assert.Equal(0, PlayerPrefs.GetInt("MultiPlayer"));
    }
}

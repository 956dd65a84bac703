/*
 * Drives the race scene from start to finish through the Play, Host and Commands helpers. Each
 * test sets stored settings and loads or enters a race. It then feeds typed commands such as
 * click, wait, trigger and move, and checks scene names, labels, logged lines and component state.
 * Waits advance simulated time, so the order of commands within a test decides what each assertion
 * sees.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
    [Fact]
    public void RaceLoadingCachesResultAdAndLoadsTheRaceAfterFourSeconds()
    {
        Play.Fresh();
        Host.LoadScene("LoadingScene2");
        // The scene must still be loading at 3.9 s and must be the race at 4.1 s, which pins the
        // switch between those two times.
        Host.Run(3.9f);
        Assert.True(Play.Logged("Chartboost: interstitial cached for Result"));
        Assert.Equal("LoadingScene2", Host.Scene);
        Host.Run(0.2f);
        Assert.Equal("GameScene", Host.Scene);
        // A fresh profile leaves the sensitivity slider at its full value of 1.
        Assert.Equal(1f, Play.Object("UIGameObject").GetComponent<UIGameScript>().sliderSensitivity.value);
    }

    [Fact]
    public void RaceStartPlacesTrackCarCoinsAndCountsDown()
    {
        // The stored choices map to the objects checked below: track 2 gives Track3, car 4 gives
        // SpeedMaster at CarPositions[3], background 3 gives Skybox3, and Control 2 is reported as
        // JOYSTICK steering.
        Play.Home(("SelectedTrack", 2), ("SelectedCar", 4), ("SelectedBackground", 3), ("Control", 2), ("Effect", 1));
        Play.Type("click QuickRace", "wait 4.1");
        var game = Play.Object("UIGameObject").GetComponent<GameScript>();
        Assert.NotNull(GameObject.Find("Track3(Clone)"));
        Assert.Equal("SpeedMaster(Clone)", game.GetCarObject().name);
        Assert.Equal(game.CarPositions[3], game.GetCarObject().transform.position);
        Assert.All(game.CheckPoints, c => Assert.NotNull(c));
        Assert.Equal(Scenes.Waypoints, game.wayPoints.length);
        Assert.Equal("Skybox3", RenderSettings.skybox.name);
        // Four coins are expected, named Coin-0 to Coin-3.
        Assert.All(Enumerable.Range(0, 4), i => Assert.NotNull(GameObject.Find("Coin-" + i)));
        Assert.Contains(Play.Log, l => l.StartsWith("Flurry: Race Scene Main {Car Name =Speed Master, Car Color =") && l.Contains("Steering Mode=JOYSTICK, Track=3, Location=Carumba Stadium"));
        var countdown = Play.Object("TextureCountDown").GetComponent<UITexture>();
        var shown = new System.Collections.Generic.List<string>();
        // Host.Step runs after each check, so 320 frames are sampled and only texture changes are
        // recorded, giving the countdown images in order with no repeats.
        for (int frame = 0; frame < 320; frame++, Host.Step())
            if (shown.LastOrDefault() != countdown.mainTexture.name) shown.Add(countdown.mainTexture.name);
        Assert.Equal(new[] { "StartRace/countdown", "StartRace/3", "StartRace/2", "StartRace/1", "StartRace/go" }, shown);
        Assert.True(game.isGameStarted);
        Assert.True(game.GetCarObject().GetComponent<AudioSource>().isPlaying);
        // Joystick steering shows the turn button and pause, but hides the pedals and the quit
        // popup.
        Assert.True(Play.Open("ButtonLeftTurn") && !Play.Open("Brake") && Play.Open("Pause") && !Play.Open("QuitPopUp") && !Play.Open("Accelarate"));
        Assert.Equal(1, Play.Object("LabelBrakes").GetComponent<UILabel>().alpha);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TiltSteeringWithPaddleShowsPedalsThatSinkWhilePressed()
    {
        Play.Race(("Control", 1), ("MANUAL_ACCELERATION", 0));
        Assert.True(Play.Open("Accelarate") && Play.Open("Brake") && !Play.Open("ButtonLeftTurn"));
        var pedal = Play.Object("SpriteAccelarate").transform;
        Play.Type("press Accelarate");
        // Pressing the accelerator lowers its sprite by 5 units, and releasing puts it back at 0.
        Assert.Equal(-5, pedal.localPosition.y);
        Play.Type("release Accelarate");
        Assert.Equal(0, pedal.localPosition.y);
    }

    [Fact]
    public void PositionsFollowLapThenCheckpointThenDistanceToTheNextOne()
    {
        var game = Play.Race();
        var car = game.GetCarObject().name;
        var checkpoint = game.CheckPoints[0].transform.position;
        // The low-bandwidth banner removal is started with a drop speed of -200 and given 10.1 s,
        // then checked as finished, so it has run its course before positions are read.
        Play.Type("set UIGameObject GameScript LowBandWith banner", "set UIGameObject GameScript LowBandWidthDropDownSpeed -200",
            "send UIGameObject LowBandWidthRemoveBanner", "wait 10.1");
        Assert.False(game.isRemovingBanner);
        // The player is put 5 units short of checkpoint 0 on z, which puts it ahead of the field
        // on distance.
        Play.Type($"move {car} {checkpoint.x} 0 {checkpoint.z - 5}", "wait 1.8");
        Assert.Equal("1/4", Play.Text("LabelPosition"));
        // AI_Car_1 passing checkpoint 1 while the player passes checkpoint 2 leaves the player
        // first.
        Play.Type("trigger 1 AI_Car_1", $"trigger 2 {car}", "wait 1.8");
        Assert.Equal("1/4", Play.Text("LabelPosition"));
        // Once AI_Car_1 reaches checkpoint 3 it is a checkpoint ahead, so the player drops to
        // second whatever the distances.
        Play.Type("trigger 3 AI_Car_1", "wait 1.8");
        Assert.Equal("2/4", Play.Text("LabelPosition"));
        // A finish-line crossing by AI_Plate_2 counts as a lap, which outranks any checkpoint and
        // moves the player to third.
        Play.Type("trigger FinishLine AI_Plate_2", "wait 1.8");
        Assert.Equal("3/4", Play.Text("LabelPosition"));
        Assert.Equal("Peter", game.GetNameByPosition()[0]);
    }

    [Fact]
    public void ThreeLapsEndOnTheResultWithRewardAndScorePosted()
    {
        var game = Play.Race(("VartualAmount", 100f), ("Effect", 1));
        Social.Reported.Clear();
        Assert.False(game.isNitroActive);
        Play.Type("wait 10");
        // timeSpend is read from the finish line so the expected tenths digit can be computed. For
        // 10.37 s, 103.7 % 10 is 3.7, the cast gives 3, and the format " 00" gives " 03".
        var clock = Play.Private<float>(Play.Object("FinishLine").GetComponent<FinishLineScript>(), "timeSpend");
        Assert.Equal(((int)(clock * 10 % 10)).ToString(" 00"), Play.Text("LabelTimeFraction"));
        // One player crossing advances the lap label to 2/3 and turns nitro on.
        Play.Type("trigger FinishLine Plate");
        Assert.Equal("2/3", Play.Text("LabelLap"));
        Assert.True(game.isNitroActive);
        Play.Type("wait 10", "trigger FinishLine Plate");
        // Three crossings by AI_Plate_1 finish that AI car's race while the player's engine sound
        // keeps playing.
        Play.Type("trigger FinishLine AI_Plate_1", "trigger FinishLine AI_Plate_1", "trigger FinishLine AI_Plate_1");
        Assert.True(game.aiCarReceOver[0]);
        Assert.True(game.GetCarObject().GetComponent<AudioSource>().isPlaying);
        // The third player crossing ends the race and stops the engine sound. The single
        // leaderboard report checked below shows that the extra crossings post nothing more.
        Play.Type("wait 10", "trigger FinishLine Plate", "trigger FinishLine Plate", "trigger FinishLine Plate", "trigger FinishLine Plate");
        Assert.False(game.GetCarObject().GetComponent<AudioSource>().isPlaying);
        // The stored 100 coins plus the 500 reward gives 600.
        Assert.Equal(600, Play.Coins);
        Assert.Equal("LEADERBOARD_ID_2", Social.Reported.Single().board);
        // Scores post in hundredths of a second, so about 30 s of race time lands between 3000 and
        // 3100.
        Assert.InRange(Social.Reported.Single().score, 3000, 3100);
        // The result panel opens only after a further 3.1 s.
        Play.Type("wait 3.1");
        Assert.True(Play.Open("PanelResult"));
        // The third row shows dashes in place of a name.
        Assert.Equal(new[] { "Keigo", "Me", "- - - - -" }, new[] { "LabelPlayer1", "LabelPlayer2", "LabelPlayer3" }.Select(Play.Text));
        Assert.Equal("500 coins", Play.Text("LabelRewardCount"));
        Assert.True(Play.Open("Restart"));
    }

    [Fact]
    public void CoinsAreCollectedAndEachLapPlacesNewOnes()
    {
        var game = Play.Race();
        var first = GameObject.Find("Coin-0");
        // Collecting Coin-0 adds 50 coins and removes the coin.
        Play.Type("trigger Coin-0 CarBody");
        Assert.Equal(50, Play.Coins);
        Assert.Null(GameObject.Find("Coin-0"));
        // Crossing the finish line lays out a fresh set of coins, while the race total stays at
        // the 50 already collected.
        Play.Type("wait 1", "trigger FinishLine Plate");
        Assert.NotNull(GameObject.Find("Coin-0"));
        Assert.Equal(50, game.GetRaceCurrencyAmount());
        first = GameObject.Find("Coin-1");
        // A second object named Coin-1 is cloned at the same spot and touched by the car;
        // afterwards the lookup by name still returns the original coin.
        var twin = (GameObject)Object.Instantiate(first, first.transform.position, Quaternion.identity);
        twin.name = "Coin-1";
        Play.Type("wait 0.02");
        Commands.Trigger("trigger", twin, Play.Object("CarBody"));
        Play.Type("wait 0.02");
        Assert.Same(first, GameObject.Find("Coin-1"));
    }

    [Fact]
    public void PauseFreezesTheRaceAndTheMenuResumesSetsRestartsAndQuits()
    {
        Play.Race(("Effect", 1));
        var game = Play.Object("UIGameObject").GetComponent<GameScript>();
        // The click sound is played directly to check the menu's audio source before pausing.
        Play.Object("UIGameObject").GetComponent<UIGameScript>().PlayButtonClickClip();
        Assert.True(Play.Object("UIGameObject").GetComponent<AudioSource>().isPlaying);
        Play.Type("click Pause", "wait 2");
        // Pausing sets timeScale to 0 and silences the engine, so the race clock label stays the
        // same over the next 2 s.
        Assert.Equal(0, Time.timeScale);
        Assert.False(game.GetCarObject().GetComponent<AudioSource>().isPlaying);
        // Commands.All is used here because GameObject.Find returns only active objects.
        var clock = Commands.All().Single(g => g.name == "LabelTimeSecond").GetComponent<UILabel>().text;
        Play.Type("wait 2");
        Assert.Equal(clock, Commands.All().Single(g => g.name == "LabelTimeSecond").GetComponent<UILabel>().text);
        // Each menu button is pressed in turn, and the assertions that follow read their logged or
        // stored results.
        Play.Type("click LeaderBoard", "click MoreGames", "click Settings", "click SteeringJoystick", "click Language", "click BackSettings");
        Assert.True(Play.Logged("Chartboost: more apps shown"));
        // Choosing a language stores 0 and switches the settings texture to its Chinese version.
        Assert.Equal(0, PlayerPrefs.GetInt("LANGUAGE_SELECTION", 1));
        Assert.Equal("SettingsGameScene/sound settings popup_Chinese", Play.Object("UIGameObject").GetComponent<UIGameScript>().settingsBG.mainTexture.name);
        Assert.True(Play.Logged("Social: leaderboard shown"));
        // SteeringJoystick stores Control 2 and reports the change.
        Assert.Equal(2, PlayerPrefs.GetInt("Control"));
        Assert.Contains(Play.Log, l => l.StartsWith("Flurry: SettingsChanged") && l.Contains("Steering=Joystick"));
        Play.Type("click Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.True(game.GetCarObject().GetComponent<AudioSource>().isPlaying);
        Play.Type("click Pause", "click QuitPopUp");
        Assert.True(Play.Open("PanelQuitPopUp"));
        // Cancelling the quit popup and pressing Restart reloads GameScene with a new GameScript
        // instance.
        Play.Type("click CancelPopUp", "click Restart");
        Assert.Equal("GameScene", Host.Scene);
        Assert.NotSame(game, Play.Object("UIGameObject").GetComponent<GameScript>());
        // Quitting to home goes through LoadingScene, resets MultiPlayer to 0 and reaches
        // HomeScreen after 4.2 s.
        Play.Type("wait 7", "click Pause", "click QuitPopUp", "click HomeMenu");
        Assert.Equal("LoadingScene", Host.Scene);
        Assert.Equal(0, PlayerPrefs.GetInt("MultiPlayer"));
        Play.Type("wait 4.2");
        Assert.Equal("HomeScreen", Host.Scene);
    }
}

/*
 * Checks the earlier menu screens: the splash scene, the click-driven location gallery, the
 * message-driven location and track galleries, and the loader's small-screen styles. The Start
 * helper resets the host, sets integer preferences, loads the named scene and runs 0.6 seconds so
 * its startup has finished before the first command.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class OlderScreenTests
{
    static void Start(string scene, params (string key, int value)[] prefs)
    {
        Play.Fresh();
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Host.LoadScene(scene);
        Host.Run(0.6f);
    }

    [Fact]
    public void OlderSplashCachesEightAdsAndLoadsHome()
    {
        Play.Scene(() => Scenes.Make("Splash", null, typeof(ScriptLoadingOld)));
        // The splash caches eight interstitials at once and moves to the home screen after about
        // four seconds.
        Assert.Equal(8, Play.Log.Count(l => l.StartsWith("Chartboost: interstitial cached for ")));
        Host.Run(4.1f);
        Assert.Equal("HomeScreen", Host.Scene);
    }

    [Fact]
    public void GuiGalleryWrapsAndStartRaceSavesTheLocationAndLoadsTheRace()
    {
        Start("BackgroundOptionsScene", ("Effect", 1));
        var gallery = GameObject.Find("Gallery").GetComponent<BackgroundOptionsScript>();
        // A click on the left arrow wraps from the first location, index 0, to the last, index 4;
        // the right arrow wraps back to 0.
        Play.Type("gui 140 260");
        Assert.Equal(4, gallery.selectedIndex);
        Play.Type("gui 900 260");
        Assert.Equal(0, gallery.selectedIndex);
        Assert.True(Play.Object("UIGameObject").GetComponents<AudioSource>().Any(s => s.isPlaying), "the click plays with Effect on");
        // One more step right selects index 1, and Start Race saves it, turns the help screen on,
        // silences the music and loads the race.
        Play.Type("gui 900 260", "gui 600 500");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedBackground"));
        Assert.Equal(1, PlayerPrefs.GetInt("ShowHelpScreen"));
        Assert.Equal(0, GameObject.Find("AudioListener").GetComponent<AudioSource>().volume);
        Assert.Equal("GameScene", Host.Scene);
    }

    [Fact]
    public void GuiGalleryBackShowsTheLoaderAndLoadsTheTrackScreen()
    {
        Start("BackgroundOptionsScene");
        var loader = Camera.main.GetComponent<LoadingScript>();
        // Back starts the loader before the track screen is loaded.
        Play.Type("gui 30 500");
        Assert.True(loader.isLoadingStart);
        Assert.Equal("TrackOptionsScene", Host.Scene);
    }

    [Fact]
    public void MessageGallerySavesTheLocationAndPrintsTheCentredOne()
    {
        Start("BackgroundOptionsScene");
        // Dragging to the fourth location and clicking it logs "3"; saving then stores 4.
        Play.Type("click ShowPreviousImage", "drag LocationGrid 3", "click 3");
        Assert.True(Play.Logged("3"));
        Play.Type("click SaveInfoAndGotoNextScene");
        Assert.Equal(4, PlayerPrefs.GetInt("SelectedBackground"));
        Assert.Equal("GameScene", Host.Scene);
    }

    [Fact]
    public void TrackGalleryShowsBoughtTracksAndSelectsOrMarksLockedOnes()
    {
        // Track 2 is bought (value 2) and track 3 is locked (value 1), so the gallery shows track
        // 2 unlocked.
        Start("TrackOptionsScene", ("isTrack2Locked", 2), ("isTrack3Locked", 1));
        var tracks = Play.Object("UIGameObject").GetComponent<TrackOptionScriptNGUI>();
        Assert.Equal("track unlocked 1", Play.Private<Texture2D[]>(tracks, "gallery")[1].name);
        // Choosing the locked third track with no coins sets the out-of-coins flag; with 5000
        // coins the same click starts a purchase.
        Play.Type("click ShowNextImage", "click ShowNextImage", "click SelectTrack");
        Assert.True(tracks.isOutOfCoin);
        PlayerPrefs.SetFloat("VartualAmount", 5000);
        Play.Type("click SelectTrack");
        Assert.True(tracks.isBuyTrackClicked);
        // Going back to the bought second track and selecting it saves SelectedTrack 1 and opens
        // the location screen.
        Play.Type("click ShowPreviousImage", "click SelectTrack");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedTrack"));
        Assert.Equal("BackgroundOptionsScene", Host.Scene);
        Start("TrackOptionsScene");
        Play.Type("click ShowCarScene");
        Assert.Equal("CarOptionsScene", Host.Scene);
    }

    [Fact]
    public void LoaderPicksPhoneStylesOnSmallScreens()
    {
        int width = Screen.width;
        // The screen width is narrowed only while the scene loads; the finally block restores it
        // even if loading throws.
        Screen.width = 480;
        try { Start("TrackOptionsScene"); }
        finally { Screen.width = width; }
        var loader = Camera.main.GetComponent<LoadingScript>();
        // At 480 pixels wide the loader chooses the phone style, and both loaders can still be
        // started.
        Assert.Equal("Loading_iPhone", Play.Private<string>(loader, "loading"));
        loader.ShowHelpLoader();
        loader.ShowGameLoading();
        Assert.True(loader.isHelpLoaderStart && loader.isGameLoading);
    }
}

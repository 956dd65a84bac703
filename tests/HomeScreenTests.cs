/*
 * Drives the home menus from a fresh load of the loading scene: the ad banner and sign-in log on
 * start, panel-by-panel navigation with Back, buying and painting cars, buying tracks, saving
 * settings and sound, switching to Chinese, and orbiting the menu camera by double tap. Each test
 * starts through Play.Home, which sets the given preferences before loading and waits 4.2 seconds.
 * Open panels are judged by active state in the hierarchy, and purchases by the coin preference
 * Play.Coins reads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HomeScreenTests
{
    /// <summary>
    /// Every menu panel checked together, so Where(Play.Open) can show that only the expected one
    /// is active.
    /// </summary>
    static readonly string[] MenuPanels = { "PanelHomeScreen", "PanelCommon", "PanelCar", "PanelTrack", "PanelLocation", "PanelHelp", "PanelInapp", "PanelSettings", "PanelSound" };

    [Fact]
    public void HomeStartShowsBannerSignsInAndOpensOnlyHome()
    {
        // Control 2 with manual acceleration selects button steering, so the steering label reads
        // the arrow-button text and the accelerometer sprite is hidden.
        Play.Home(("Control", 2), ("MANUAL_ACCELERATION", 1));
        Assert.Equal("YOUR_MOPUB_PHONE_AD_UNIT_ID", MoPubAndroid.Banner);
        Assert.False(MoPubAndroid.BannerHidden);
        Assert.True(Play.Logged("Play Games: activated, nobody signed in"));
        Assert.True(Play.Logged("Chartboost: interstitial shown for Home"));
        Assert.Equal(new[] { "PanelHomeScreen" }, MenuPanels.Where(Play.Open));
        var settings = Commands.All().Single(g => g.name == "LabelSteering").GetComponent<UILabel>();
        Assert.Equal("Use on-screen arrow buttons to control steering", settings.text);
        Assert.Equal(0, Commands.All().Single(g => g.name == "SpriteSteeringAccelerometer").GetComponent<UIPanel>().alpha);
        Play.Type("wait 3");
        // After three seconds the left-button panel's slide-in tween has run to its end.
        Assert.Equal(1, Play.Object("PanelLeftButtons").GetComponent<TweenPosition>().tweenFactor);
    }

    [Fact]
    public void HomeStartWithAdsRemovedShowsNoAds()
    {
        // The banner is static, so it is destroyed first; otherwise one left by an earlier test
        // would make the null check fail.
        MoPubAndroid.destroyBanner();
        Play.Home(("IsAdsRemoved", 1));
        Assert.Null(MoPubAndroid.Banner);
        Assert.False(Play.Logged("Chartboost: interstitial shown for Home"));
        Assert.True(Play.Open("PanelHomeScreen"));
    }

    [Fact]
    public void MenusOpenStepByStepAndBackReturns()
    {
        Play.Home();
        Play.Type("click CustomRace");
        Assert.True(Play.Open("PanelCar"));
        Play.Type("click CarSelect");
        Assert.True(Play.Open("PanelTrack"));
        Play.Type("click TrackSelectButton");
        Assert.True(Play.Open("PanelLocation"));
        Play.Type("click Back");
        Assert.True(Play.Open("PanelTrack"));
        Play.Type("click Back", "click Back");
        Assert.Equal(new[] { "PanelHomeScreen" }, MenuPanels.Where(Play.Open));
        Play.Type("click Help");
        // Help opens the help panel and its shared frame, shows a Settings button and hides the
        // Help button.
        Assert.True(Play.Open("PanelHelp") && Play.Open("PanelCommon") && Play.Open("Settings") && !Play.Open("Help"));
        Play.Type("click Settings");
        Assert.True(Play.Open("PanelSettings") && Play.Open("Sound") && !Play.Open("Settings"));
        Assert.True(Play.Logged("Flurry: Settings") && Play.Logged("Chartboost: interstitial shown for Settings"));
        // Back from settings, then Quick Race, hides the banner, turns off the menu music and
        // loads LoadingScene2.
        Play.Type("click Back", "click QuickRace");
        Assert.True(MoPubAndroid.BannerHidden);
        Assert.False(Play.Object("AudioListener").GetComponent<AudioSource>().enabled);
        Assert.Equal("LoadingScene2", Host.Scene);
    }

    [Fact]
    public void GarageBuysUnlocksPaintsAndSelectsACar()
    {
        // 2000 coins are enough for the second car at 1500 but not for it and a third.
        Play.Home(("VartualAmount", 2000f));
        Play.Type("click CustomRace", "click CarRight");
        Assert.Equal("FireBolt550name", Play.Sprite("SpriteCarName"));
        Assert.True(Play.Open("CarBuy") && !Play.Open("CarSelect"));
        Assert.Equal(1, Play.Object("SpriteLock").GetComponent<UISprite>().alpha);
        // Buying leaves 500 coins and sets isCar2Locked to 2, which swaps the buy button for
        // select and nitro.
        Play.Type("click CarBuy");
        Assert.Equal("Do you want to buy this car\nworth 1500 coins? ", Play.Text("LabelCarBuyPopUp"));
        Play.Type("click CarBuyPopUpBuy");
        Assert.Equal(500, Play.Coins);
        Assert.Equal(2, PlayerPrefs.GetInt("isCar2Locked"));
        Assert.True(Play.Open("CarSelect"), "select");
        Assert.True(Play.Open("CarBuyNitro"), "nitro");
        Assert.False(Play.Open("CarBuy"), "buy");
        // The 3-green swatch repaints the garage car's body with the green texture.
        Play.Type("click 3-green");
        var body = Play.Object("GarageCar1").transform.Find("CarBody").GetComponent<Renderer>();
        Assert.Equal("car green", body.material.mainTexture.name);
        // Nitro takes the last 500 coins and sets the nitro count to 2.
        Play.Type("click CarBuyNitro", "click CarBuyPopUpBuy");
        Assert.Equal(0, Play.Coins);
        Assert.Equal(2, PlayerPrefs.GetInt("NitroCount"));
        // With no coins left, trying to buy the next car opens the in-app purchase panel instead.
        Play.Type("click CarRight", "click CarBuy", "click CarBuyPopUpBuy");
        Assert.True(Play.Open("PanelInapp"));
        Play.Type("click Back");
        Assert.True(Play.Open("PanelCar"));
        // Selecting the second car saves SelectedCar 1 and the green Color 3 chosen earlier.
        Play.Type("click CarLeft", "click CarSelect");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedCar"));
        Assert.Equal(3, PlayerPrefs.GetInt("Color"));
    }

    [Fact]
    public void LockedTrackIsBoughtThenTrackAndLocationAreSaved()
    {
        // Track 2 starts locked and 2500 coins cover its 2000 price.
        Play.Home(("isTrack2Locked", 1), ("VartualAmount", 2500f));
        var ui = Play.Object("UIGameObject");
        // Turning the UI object off and on fires Unity's disable and enable callbacks again before
        // the menus are used.
        ui.SetActive(false);
        ui.SetActive(true);
        Play.Type("click CustomRace", "click CarSelect");
        // The locked second track's grid button sends TrackBuy instead of a select message.
        Assert.Equal("TrackBuy", Play.Object("TrackGrid").transform.GetChild(1).GetComponent<UIButtonMessage>().functionName);
        Play.Type("drag TrackGrid 1");
        Assert.True(Play.Open("TrackBuyButton") && !Play.Open("TrackSelectButton"));
        Play.Type("click TrackBuyButton");
        Assert.Equal("Do you want to buy this Track\nworth 2000 coins? ", Play.Text("LabelTrackBuyPopUp"));
        // Paying leaves 500 coins and marks the track bought with value 2, after which select is
        // offered and saves SelectedTrack 1.
        Play.Type("click TrackBuyPopUpBuy");
        Assert.Equal(500, Play.Coins);
        Assert.Equal(2, PlayerPrefs.GetInt("isTrack2Locked"));
        Assert.True(Play.Open("TrackSelectButton"));
        Play.Type("click TrackSelectButton");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedTrack"));
        Play.Type("click 3");
        Assert.Equal(3, PlayerPrefs.GetInt("SelectedBackground"));
    }

    [Fact]
    public void SettingsAndSoundAreSavedAndLoggedOnLeaving()
    {
        // Effect 0 silences the click sound until effects are turned on below.
        Play.Home(("Effect", 0));
        var click = Play.Object("UIGameObject").GetComponent<AudioSource>();
        Play.Type("click Help");
        Assert.False(click.isPlaying);
        // Choosing joystick steering saves Control 2 with manual acceleration 1, and the slider
        // saves a sensitivity offset of 0.5.
        Play.Type("click Settings", "click SteeringJoystick", "slide Sensitivity 0.5");
        Assert.Equal(2, PlayerPrefs.GetInt("Control"));
        Assert.Equal(1, PlayerPrefs.GetInt("MANUAL_ACCELERATION"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("SensitivityOffset"));
        Assert.Equal("Use on-screen arrow buttons to control steering", Play.Text("LabelSteering"));
        // The settings change is logged only once the settings tab is left for the sound tab.
        Play.Type("click Sound");
        Assert.True(Play.Logged("Flurry: SettingsChanged {Sensitivity=0.5, Steering=Joystick, Accelaration=Accelerometer}"));
        Play.Type("click SoundOnOff", "click EffectsOnOff");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(1, PlayerPrefs.GetInt("Effect"));
        // Leaving the sound tab logs the sound change; now that effects are on the click plays,
        // and the music is muted.
        Play.Type("click Settings");
        Assert.True(click.isPlaying);
        Assert.True(Play.Object("AudioListener").GetComponent<AudioSource>().mute);
        // StartsWith is used because the logged line may carry more after the braces.
        Assert.Contains(Play.Log, l => l.StartsWith("Flurry: SoundChanged {Effects=On, Sound=Off}"));
    }

    [Fact]
    public void LanguageClickTurnsHomeTextsAndImagesChinese()
    {
        Play.Home();
        Play.Type("click Help", "click Settings", "click Language");
        Assert.Equal("Chinese", Localization.instance.currentLanguage);
        Assert.Empty(Host.Errors.Select(e => e.ToString()));
        // Chinese is saved as LANGUAGE_SELECTION 0; the default of 1 makes a missing key fail the
        // check.
        Assert.Equal(0, PlayerPrefs.GetInt("LANGUAGE_SELECTION", 1));
        Assert.Equal("使用屏幕上的右桨控制加速度", Play.Text("LabelAccelaration"));
        var locked = Commands.All().Where(g => g.name == "TextureTrackLocked").ToList();
        // Index 1 picks the second track's locked image, whose texture name takes the Chinese
        // suffix.
        Assert.Equal("TracksLockedImages/track 2 LOCKED_Chinese", locked[1].GetComponent<UITexture>().mainTexture.name);
        Assert.Equal("Select loaction/location 1_Chinese", Commands.All().First(g => g.name == "TextureLocation").GetComponent<UITexture>().mainTexture.name);
    }

    [Fact]
    public void DoubleTapOrbitsTheCameraWithDragsAndBack()
    {
        Play.Home();
        var camera = Camera.main.transform;
        // Before any double tap, dragging leaves the camera at its menu spot (21, 7, 0).
        Play.Type("drag UIGameObject -40", "wait 0.1");
        Assert.Equal(new Vector3(21f, 7, 0), camera.position);
        // A double tap moves the camera out to (21.85, 7.64, 0), slides the bottom panel back to
        // its start, and lets drags swing the camera off z=0.
        Play.Type("send UIGameObject OnDoubleTap", "wait 1.1");
        Assert.Equal(new Vector3(21.85f, 7.64f, 0), camera.position);
        Assert.Equal(0, Commands.All().Single(g => g.name == "PanelBottom").GetComponent<TweenPosition>().tweenFactor);
        Play.Type("drag UIGameObject -40", "wait 0.1");
        Assert.NotEqual(0f, camera.position.z, 1);
        // A second double tap returns the camera to (21, 7, 0), where drags again do nothing.
        Play.Type("wait 1", "send UIGameObject OnDoubleTap", "wait 1.1");
        Assert.Equal(new Vector3(21f, 7, 0), camera.position);
        Play.Type("drag UIGameObject -40", "wait 0.1");
        Assert.Equal(new Vector3(21f, 7, 0), camera.position);
    }

    [Fact]
    public void ShowPrintsTheCameraTheMusicAndTheUnchosenSteeringFaded()
    {
        // Control 1 makes joystick steering the unchosen one, so its sprite is printed at alpha 0.
        Play.Home(("Control", 1));
        Play.Type("wait 2", "click Help", "click Settings");
        var shown = Play.Shown();
        Assert.Contains("camera at (21.0, 7.0, 0.0) angles (24.0, 270.0, 0.0) fov 60", shown);
        Assert.Contains("sound AudioListener menu music volume 0.80", shown);
        Assert.Contains("SpriteSteeringJoystick(alpha 0.00)=", shown);
    }
}

// The home screen as the host builds it: the camera, UIGameObject with every script that answers
// the same button messages, the panels with their buttons (each named after the message it sends),
// the garage's cars, the track and location grids, the shop and the settings.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Prices by car index, so the first car is free. There are eight entries, one per car.
    /// TrackPrices has four entries, one per track, and also sets how many track buttons are built.
    /// </summary>
    public static readonly int[] CarPrices = { 0, 1500, 2500, 4000, 6000, 8000, 10000, 15000 };
    public static readonly int[] TrackPrices = { 0, 2000, 3000, 5000 };
    /// <summary>
    /// Ends in a slash so that panel paths can be appended.
    /// </summary>
    const string Root = "UI Root/Camera/";

    static void HomeScreen()
    {
        // Only the home camera is given a fixed place and angle here.
        var camera = MainCamera(typeof(GooglePlay));
        camera.transform.position = new Vector3(21, 7, 0);
        camera.transform.eulerAngles = new Vector3(23.96f, 270, 0);
        // Every script that answers the home screen's button messages sits on this one object,
        // alongside the DragGestureRecognizer.
        var ui = Make("UIGameObject", null, typeof(AudioSource), typeof(MediaPlayer), typeof(BaseGUIScriptNGUI),
            typeof(UIHomeScreen), typeof(CarSelection), typeof(TrackAndLocationSelection), typeof(PurchaseScript),
            typeof(ControlOptionScript), typeof(SoundOptionScriptNGUI), typeof(ApplifierVideo),
            typeof(GoogleIABEventListener), typeof(DragGestureRecognizer));
        // Because the drag recognizer lives on UIGameObject, the command "drag UIGameObject 50"
        // moves the finger by 50 instead of centring a grid.
        named["dragRecognizer"] = ui;
        Multi(typeof(SplashScriptNGUI), typeof(DownloadSpeedTest));
        Panel(Root + "PanelPopUpMultiPlayer");
        Widget<UILabel>(Root + "PanelPopUpMultiPlayer/LabelMultiPlayer");
        // ColliderCentre starts inactive, so Commands.Find cannot reach it until it is switched
        // on.
        Make("ColliderCentre", null).SetActive(false);
        Make("ColliderFullScreen", null);

        // Home panel, its tweening bars and the side buttons.
        Panel(Root + "PanelHomeScreen");
        foreach (var name in new[] { "QuickRace", "CustomRace", "MultiPlayer" }) Button(Root + "PanelHomeScreen/" + name, ui);
        Button(Root + "PanelHomeScreen/VideoAds", ui, "buttonVideoAdsHome", typeof(UIImageButton));
        Panel(Root + "PanelTopBarHomeScreen", null, typeof(TweenPosition));
        Panel(Root + "PanelTopRightButtonsHomeScreen", null, typeof(TweenPosition));
        Button(Root + "PanelTopRightButtonsHomeScreen/AddOns", ui);
        Button(Root + "PanelTopRightButtonsHomeScreen/LeaderBoard", ui);
        Button(Root + "PanelTopRightButtonsHomeScreen/MoreGames", ui);
        Panel(Root + "PanelLogo", null, typeof(TweenAlpha));
        Panel(Root + "PanelLeftButtons", null, typeof(TweenPosition));
        Button(Root + "PanelLeftButtons/Help", ui, "imageButtonHelp", typeof(UIImageButton));
        Button(Root + "PanelLeftButtons/Settings", ui, "imageButtonSettings", typeof(UIImageButton));
        Button(Root + "PanelLeftButtons/Sound", ui, "imageButtonSound", typeof(UIImageButton));
        Panel(Root + "PanelCommon");
        Button(Root + "PanelCommon/Back", ui);
        Panel(Root + "PanelHelp");
        Widget<UILabel>(Root + "PanelHelp/LabelHelp").GetComponent<UILabel>().text = "Steer, collect coins, finish first.";

        Garage(ui);
        TracksAndLocations(ui);
        SettingsAndSound(ui);
        Shop(ui);

        // The tweens wait for the code to play them.
        foreach (var tween in GameObject.Find("UI Root").GetComponentsInChildren(typeof(UITweener))) ((UITweener)tween).enabled = false;
        // Needs named to hold LabelInAppCoins, which only exists once Shop has run.
        ui.GetComponent<PurchaseScript>().labelCoins = named["LabelInAppCoins"].GetComponent<UILabel>();
        // Wires the scripts on UIGameObject and on the active object named Multi.
        // GameObject.Find("Multi") returns null if no such object is active.
        foreach (var script in ui.GetComponents<MonoBehaviour>().Concat(GameObject.Find("Multi").GetComponents<MonoBehaviour>())) Wire(script);
    }

    static void Garage(GameObject ui)
    {
        var car = Root + "PanelCar/";
        Panel(Root + "PanelCar");
        // The two arrow buttons get a TweenPosition after they are built.
        Button(car + "CarLeft", ui, "buttonCarLeft", null).AddComponent(typeof(TweenPosition));
        Button(car + "CarRight", ui, "buttonCarRight", null).AddComponent(typeof(TweenPosition));
        Button(car + "CarBuy", ui, "buttonCarBuy");
        Button(car + "CarBuyNitro", ui, "buttonCarBuyNitro");
        Button(car + "CarSelect", ui, "buttonCarSelect");
        Button(car + "PlusCar", ui);
        Button(car + "Back", ui);
        Widget<UILabel>(car + "LabelCarCoins", "labelCarCoins");
        Widget<UISprite>(car + "SpriteCarName", "spriteCarName");
        Widget<UISprite>(car + "SpriteCarSpecs", "spriteCarSpecs");
        Widget<UISprite>(car + "SpriteCarPrice", "spriteCarPrice");
        Widget<UISprite>(car + "SpriteLock", "spriteLock", typeof(TweenPosition));
        Widget<UISprite>(car + "SpriteTopBar", "spriteTopBar", typeof(TweenPosition));
        Widget<UISprite>(car + "SpriteTopName", "spriteTopName", typeof(TweenPosition));
        Widget<UITexture>(car + "TextureCar", "TextureCar, textureCars");
        foreach (var p in new[] { "PanelBottom", "PanelTopLeft", "PanelTopRight", "PanelCentreColors" }) Panel(car + p, null, typeof(TweenPosition));
        Panel(car + "PanelLayer", null, typeof(TweenAlpha));
        // One selection sprite per colour, in ColorNames order, handed to CarSelection below.
        var selected = new UISprite[ColorNames.Length];
        for (int i = 0; i < ColorNames.Length; i++)
        {
            // Each colour button's name starts with its index and a dash, and the same text is
            // passed for every colour button.
            Button(car + $"PanelCentreColors/{i}-{ColorNames[i]}", ui, null, null, "CarColor");
            selected[i] = Widget<UISprite>(car + $"PanelCentreColors/{i}-{ColorNames[i]}/SpriteSelected").GetComponent<UISprite>();
        }
        // The buy popup starts inactive.
        Panel(car + "PanelCarBuyPopUp").SetActive(false);
        Widget<UILabel>(car + "PanelCarBuyPopUp/LabelCarBuyPopUp");
        Button(car + "PanelCarBuyPopUp/CarBuyPopUpBuy", ui);
        Button(car + "PanelCarBuyPopUp/CarBuyPopUpCancel", ui);

        // The garage's car models, each with its painted body.
        var models = new GameObject[CarNames.Length];
        var bodies = new GameObject[CarNames.Length];
        for (int i = 0; i < CarNames.Length; i++)
        {
            // Models GarageCar0 to GarageCar7, each a root object with one CarBody child.
            models[i] = Make("GarageCar" + i, null);
            // The same rule as CarPrefab: cars 1, 2 and 7 use CarTextureScriptCopy.
            bool copy = i == 1 || i == 2 || i == 7;
            bodies[i] = Make("CarBody", models[i].transform, typeof(Renderer), copy ? typeof(CarTextureScriptCopy) : typeof(CarTextureScript));
            Paint(bodies[i]);
        }

        var selection = ui.GetComponent<CarSelection>();
        // The popup is inactive, which GameObject.Find would not return. So the active PanelCar is
        // found by its path, with the slash trimmed, and Transform.Find, which also sees inactive
        // children, reaches the popup.
        selection.panelCentreBuyPopUp = GameObject.Find(car.TrimEnd('/')).transform.Find("PanelCarBuyPopUp").GetComponent<UIPanel>();
        selection.labelBuyPopUp = selection.panelCentreBuyPopUp.transform.Find("LabelCarBuyPopUp").GetComponent<UILabel>();
        selection.spriteSelectedColors = selected;
        selection.arrayCarsGameObjects = models;
        selection.arrayCarColorsGameObjects = bodies;
        selection.arrayCarColors = ColorNames;
        // The names with spaces removed match the names CarPrefab gives the race cars.
        selection.arrayCarNames = Array.ConvertAll(CarNames, n => n.Replace(" ", ""));
        selection.arrayCarRealNames = CarNames;
        selection.arrayCarPrices = CarPrices;
        selection.labelCoins = named["LabelCarCoins"].GetComponent<UILabel>();
    }

    /// <summary>Gives a car body its colours and colour textures, as the inspector does.</summary>
    static void Paint(GameObject body)
    {
        // A body has one of the two scripts or the other. CarTextureScript gets seven colours.
        if (body.GetComponent<CarTextureScript>() is CarTextureScript paint)
            paint.color = new[] { new Color(0, 0, 1), new Color(1, 1, 0), new Color(1, 0, 0), new Color(0, 1, 0), new Color(1, 0.4f, 0.7f), new Color(0.5f, 0, 0.5f), new Color(1, 0.5f, 0) };
        if (body.GetComponent<CarTextureScriptCopy>() is CarTextureScriptCopy copy)
            copy.textures = Array.ConvertAll(ColorNames, c => Art("car " + c));
    }

    static void TracksAndLocations(GameObject ui)
    {
        var track = Root + "PanelTrack/";
        Panel(Root + "PanelTrack");
        // Built before the grid so that the grid and its buttons sit under DragPanel.
        At(track + "DragPanel", typeof(UIDraggablePanel));
        var tracks = new UITexture[TrackPrices.Length];
        var locked = new UITexture[TrackPrices.Length];
        for (int i = 0; i < TrackPrices.Length; i++)
        {
            Button(track + $"DragPanel/TrackGrid/{i}", ui, null, null, "TrackSelect");
            tracks[i] = Widget<UITexture>(track + $"DragPanel/TrackGrid/{i}/TextureTrack").GetComponent<UITexture>();
            // Track i shows the texture "Tracks/track 1" to "Tracks/track 4".
            tracks[i].mainTexture = Art($"Tracks/track {i + 1}");
            locked[i] = Widget<UITexture>(track + $"DragPanel/TrackGrid/{i}/TextureTrackLocked").GetComponent<UITexture>();
        }
        // The centring component goes on the grid, so "drag TrackGrid 2" centres child "2" and
        // then runs every panel's onDragFinished.
        At(track + "DragPanel/TrackGrid", typeof(UICenterOnChild));
        Button(track + "TrackBuyButton", ui, "buttonTrackBuy");
        Button(track + "TrackSelectButton", ui, "buttonTrackSelect");
        Button(track + "PlusTrack", ui);
        Button(track + "Back", ui);
        Widget<UILabel>(track + "LabelTrackCoins", "labelTrackCoins");
        // Starts inactive. Unlike the garage, its script fields are filled below from named rather
        // than by path.
        Panel(track + "PanelTrackBuyPopUp").SetActive(false);
        Widget<UILabel>(track + "PanelTrackBuyPopUp/LabelTrackBuyPopUp");
        Button(track + "PanelTrackBuyPopUp/TrackBuyPopUpBuy", ui);
        Button(track + "PanelTrackBuyPopUp/TrackBuyPopUpCancel", ui);

        var location = Root + "PanelLocation/";
        Panel(Root + "PanelLocation");
        // Five locations. Their buttons and pictures are built in this order, so index i matches
        // names[i].
        var names = new[] { "Central Park", "Alpine", "Grand Canyon", "Carumba Stadium", "Desert Mountain" };
        var pictures = new UITexture[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            Button(location + $"LocationGrid/{i}", ui, null, null, "LocationSelect");
            pictures[i] = Widget<UITexture>(location + $"LocationGrid/{i}/TextureLocation").GetComponent<UITexture>();
        }
        At(location + "LocationGrid", typeof(UICenterOnChild));
        Button(location + "LocationSelectButton", ui);
        Button(location + "Back", ui);

        var selection = ui.GetComponent<TrackAndLocationSelection>();
        selection.arrayTrackPrices = TrackPrices;
        selection.arrayLocationNames = names;
        selection.textutreTracks = tracks;
        selection.textutreTracksLocked = locked;
        selection.textutreLocations = pictures;
        // These lookups use bare names, so each needs an active object of that name.
        selection.trackGrid = GameObject.Find("TrackGrid").GetComponent<UICenterOnChild>();
        selection.locationGrid = GameObject.Find("LocationGrid").GetComponent<UICenterOnChild>();
        selection.panelDragCentre = GameObject.Find("DragPanel").GetComponent<UIDraggablePanel>();
        selection.labelCoins = named["LabelTrackCoins"].GetComponent<UILabel>();
        selection.panelCentreBuyPopUp = named["PanelTrackBuyPopUp"].GetComponent<UIPanel>();
        selection.labelBuyPopUp = named["LabelTrackBuyPopUp"].GetComponent<UILabel>();
    }

    static void SettingsAndSound(GameObject ui)
    {
        // The home screen's language button sends LanguageSelection. The race sends
        // LanguageSelectionGameScene.
        ControlSettings(Root + "PanelSettings", ui, "LanguageSelection");
        SoundButtons(Root + "PanelSound", ui);
        Button(Root + "PanelSound/SelectFromItunes", ui, "buttonSelectFromItunes", typeof(UIImageButton));
    }

    /// <summary>The steering, acceleration, sensitivity and language settings, on the home screen and in the race.</summary>
    static void ControlSettings(string path, GameObject ui, string languageMessage)
    {
        var settings = path + "/";
        Panel(path);
        Button(settings + "SteeringAccelerometer", ui, "buttonSteeringAccelerometer");
        Button(settings + "SteeringJoystick", ui, "buttonSteeringJoystick");
        Widget<UISprite>(settings + "SpriteSteeringAccelerometer", "spriteSteeringAccelerometer");
        Widget<UISprite>(settings + "SpriteSteeringJoystick", "spriteSteeringJoystick");
        Widget<UILabel>(settings + "LabelSteering", "labelSteering");
        Widget<UILabel>(settings + "LabelAccelaration", "labelAccelaration");
        // Each steering mode has its own acceleration panel. The suffix 2 or 3 keeps the button
        // names apart between the accelerometer panel and the joystick panel.
        foreach (var (panel, modes) in new[] { ("PanelAccelerometerAcceleration", new[] { "AccelerationAccelerometer2", "AccelerationAutomatic2" }),
                                               ("PanelJoystickAcceleration", new[] { "AccelerationAccelerometer3", "AccelerationAutomatic3", "AccelerationPaddle3" }) })
        {
            Panel(settings + panel);
            foreach (var mode in modes)
            {
                Button(settings + panel + "/" + mode, ui);
                // The sprite's field is "sprite" plus the mode, e.g. spriteAccelerationAutomatic2.
                Widget<UISprite>(settings + panel + "/Sprite" + mode, "sprite" + mode);
            }
        }
        // The UISlider is what Commands.Slide needs. It sets the value and then sends OnClick.
        Button(settings + "Sensitivity", ui, "sliderSensitivity").AddComponent(typeof(UISlider));
        // Commands.Show marks an object with LanguageSelection as clickable even without a
        // UIButtonMessage.
        Button(settings + "Language", ui, null, null, languageMessage).AddComponent(typeof(LanguageSelection));
    }

    /// <summary>The music and effects switches: each shows the button for the state it is in.</summary>
    static void SoundButtons(string path, GameObject ui)
    {
        Panel(path);
        // All four switches are named SoundOnOff or EffectsOnOff. Only their parent in the path
        // tells them apart, so a lookup must use the full path, not the bare name.
        Button(path + "/SoundOn/SoundOnOff", ui, "buttonSoundOn");
        Button(path + "/SoundOff/SoundOnOff", ui, "buttonSoundOff");
        Button(path + "/EffectsOn/EffectsOnOff", ui, "buttonEffectsOn");
        Button(path + "/EffectsOff/EffectsOnOff", ui, "buttonEffectsOff");
    }

    static void Shop(GameObject ui)
    {
        var shop = Root + "PanelInapp/";
        Panel(Root + "PanelInapp");
        // Five buttons, built with no field name or extra component.
        foreach (var name in new[] { "BronzePack", "SilverPack", "GoldPack", "RestorePurchases", "MoreGames" }) Button(shop + name, ui);
        Button(shop + "AdRemoval", ui, "buttonAdRemoval");
        Widget<UISprite>(shop + "SpriteAdRemoval", "spriteAdRemoval");
        Button(shop + "VideoAds", ui, "buttonVideoAdsInApp", typeof(UIImageButton));
        Widget<UILabel>(shop + "LabelInAppCoins", "labelInAppCoins");
        Widget<UILabel>(shop + "LabelWait", "labelWait").GetComponent<UILabel>().text = "Please Wait ...";
        // The connecting and message textures are set to the blank art named "connecting" and
        // "message".
        Widget<UITexture>(shop + "TextureConnectingAppStore", "textureConnectingAppStore").GetComponent<UITexture>().mainTexture = Art("connecting");
        Widget<UITexture>(shop + "TextureMessageAppStore", "textureMessageAppStore").GetComponent<UITexture>().mainTexture = Art("message");
    }
}

// The race as the host builds it: camera, UIGameObject (GameScript with UIGameScript), the race HUD
// under Root2DRace, the AI cars, the waypoint loops, and the prefabs (tracks with finish line,
// checkpoints 1..4 and zones; the eight player cars; the coin) that GameScript copies.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Sixteen waypoints at fractions i/16 put neighbours 22.5 degrees apart, which at radius 100
    /// is a chord of about 39 units. Checkpoints is used twice: as the count each track reports and
    /// as the divisor that spaces the checkpoints round the loop.
    /// </summary>
    public const int Waypoints = 16, Radius = 100, Checkpoints = 4;
    /// <summary>
    /// The trailing slash lets relative paths be appended directly, e.g. Race +
    /// "AnchorCentre/LabelWrongWay".
    /// </summary>
    const string Race = "Root2DRace/Camera/PanelRace/";

    /// <summary>A point on the loop of the track, a fraction of the way round (0..1), anticlockwise seen from above.</summary>
    public static Vector3 OnLoop(float fraction, float radius = Radius)
    {
        // The fraction becomes an angle in radians and is worked in double before the cast.
        // Fraction 0 gives (100, 0, 0) and 0.25 gives (0, 0, 100), so travel runs from +x toward
        // +z, anticlockwise from above.
        double a = fraction * 2 * Math.PI;
        return new Vector3((float)(radius * Math.Cos(a)), 0, (float)(radius * Math.Sin(a)));
    }

    /// <summary>The yaw of travel at that point of the loop.</summary>
    public static float YawOnLoop(float fraction) => -fraction * 360;

    /// <summary>
    /// Order matters. The remote and AI cars are looked up by name with GameObject.Find further
    /// down, so they must be made first. Every GameScript field is assigned before the two Wire
    /// calls at the end.
    /// </summary>
    static void GameScene()
    {
        MainCamera(typeof(GooglePlay), typeof(GameCenter), typeof(LoadingScript), typeof(SmoothFolow));
        var ui = Make("UIGameObject", null, typeof(AudioSource), typeof(GameScript), typeof(UIGameScript));
        var multi = Multi(typeof(MultiPlayer3Js), typeof(GameMultiPlayer));
        // With no stored MultiPlayer key the default is 1, so the opponents' cars are built unless
        // the key holds something else.
        if (PlayerPrefs.GetInt("MultiPlayer", 1) == 1)
        {
            // The opponents' cars, which the match plug-in moves through Multi.
            foreach (var (car, n) in new[] { ("Server", 0), ("Client1", 1), ("Client2", 2) })
            {
                var remote = Make(car, null, typeof(Rigidbody), typeof(MultiPlayerCarScript));
                // Slots n = 0..2 put the cars at (94, 0, -8), (98, 0, -8) and (102, 0, -8): 4
                // units apart and 8 behind the start of the loop.
                remote.transform.position = OnLoop(0) + new Vector3(-6 + 4 * n, 0, -8);
                Make(car + "CarPlate", remote.transform, typeof(BoxCollider));
            }
            // A name lookup, so it only works after the loop above has made the object called
            // Server.
            multi.GetComponent<GameMultiPlayer>().userCar = GameObject.Find("Server");
        }

        // HUD of the race panel, at the paths the car scripts look up.
        Panel("Root2DRace/Camera/PanelRace");
        // The field name is the label's name with its first letter lowered, e.g. "LabelLap"
        // becomes "labelLap".
        foreach (var label in new[] { "LabelLap", "LabelLapGlowOuter", "LabelLapGlowInner", "LabelPosition", "LabelPositionGlowInner", "LabelPositionGlowOuter" })
            Widget<UILabel>(Race + "AnchorTop/PanelTop/" + label, char.ToLower(label[0]) + label.Substring(1));
        // The nested loops make nine labels, e.g. LabelTimeMinute, LabelTimeMinuteGlowInner and
        // LabelTimeFractionGlowOuter.
        foreach (var unit in new[] { "Minute", "Second", "Fraction" })
            foreach (var glow in new[] { "", "GlowInner", "GlowOuter" })
                Widget<UILabel>(Race + $"AnchorTop/PanelTop/PanelTime/LabelTime{unit}{glow}");
        foreach (var label in new[] { "LabelSpeed", "LabelSpeedGlowInner", "LabelSpeedGlowOuter" }) Widget<UILabel>(Race + "AnchorTopRight/PanelTopRight/" + label);
        // Eighteen bar sprites, SpriteBar0 to SpriteBar17.
        for (int i = 0; i < 18; i++) Widget<UISprite>(Race + $"AnchorTopRight/PanelTopRight/SpriteBar{i}");
        Widget<UILabel>(Race + "AnchorCentre/LabelWrongWay").GetComponent<UILabel>().text = "WRONG WAY";
        Widget<UISprite>(Race + "AnchorCentre/SpriteLeftRight");
        TurnButton(Race + "AnchorLeft/ButtonLeftTurn", "butoonLeftTurn", "moveLeft");
        TurnButton(Race + "AnchorRight/ButtonRightTurn", "buttonRightTurn", "moveRight");
        PressButton(Race + "AnchorRight/Accelarate", ui, "buttonAccelarate");
        Widget<UISprite>(Race + "AnchorRight/Accelarate/SpriteAccelarate", "spriteAccelarate");
        PressButton(Race + "AnchorLeft/Brake", ui, "buttonBrake");
        Widget<UISprite>(Race + "AnchorLeft/Brake/SpriteBrake", "spriteBrake");
        Widget<UISprite>(Race + "AnchorLeft/SpriteBrakeLeft", "spriteBrakeLeft");
        Widget<UISprite>(Race + "AnchorRight/SpriteBrakeRight", "spriteBrakeRight");
        Widget<UILabel>(Race + "AnchorCentre/LabelBrakes", "labelBrakes", typeof(TweenAlpha)).GetComponent<UILabel>().text = "Brakes";
        Button(Race + "AnchorTopLeft/Pause", ui, "buttonPause");
        Button(Race + "AnchorTopLeft/QuitPopUp", ui, "buttonQuit");

        Panel("Root2DRace/Camera/PanelStartRace");
        Widget<UITexture>("Root2DRace/Camera/PanelStartRace/TextureCountDown", "textureCountDown");
        var pause = "Root2DRace/Camera/PanelPause/";
        Panel("Root2DRace/Camera/PanelPause");
        Panel(pause + "PanelPauseButtons");
        foreach (var name in new[] { "Resume", "Settings", "Restart", "QuitPopUp", "MoreGames", "LeaderBoard" }) Button(pause + "PanelPauseButtons/" + name, ui);
        // Made inactive, so Commands.Find cannot reach HomeMenu or CancelPopUp below until
        // something activates the panel.
        Panel("Root2DRace/Camera/PanelQuitPopUp").SetActive(false);
        Button("Root2DRace/Camera/PanelQuitPopUp/HomeMenu", ui);
        Button("Root2DRace/Camera/PanelQuitPopUp/CancelPopUp", ui);
        RaceSettings(ui);
        var result = "Root2DRace/Camera/PanelResult/";
        Panel("Root2DRace/Camera/PanelResult");
        Widget<UITexture>(result + "TableResult", "tableResult");
        foreach (var label in new[] { "LabelBestLapTime", "LabelCoinsCollectionCount", "LabelRewardCount", "LabelPlayer1", "LabelPlayer2", "LabelPlayer3", "LabelPlayer4",
                                      "LabelTime1", "LabelTime2", "LabelTime3", "LabelTime4", "LabelMultiplayerResult" })
            Widget<UILabel>(result + label);
        Button(result + "Restart", ui, "buttonRestart");
        Button(result + "HomeMenu", ui);
        // TextureBg is also built inactive.
        Widget<UITexture>("Root2DRace/Camera/TextureBg", "textureBg").SetActive(false);

        // One loop per track, four in all, matching the four track prefabs and the four
        // CheckPointCount entries.
        var loops = Enumerable.Range(0, 4).Select(WaypointLoop).ToArray();
        // Each of the three AI cars gets all four loops, not only the one for its track.
        for (int i = 0; i < 3; i++) AICar(i, loops);

        var game = ui.GetComponent<GameScript>();
        // Every track reports 4 checkpoints, matching the objects "1" to "4" that TrackPrefab puts
        // on each track.
        game.CheckPointCount = Enumerable.Repeat(Checkpoints, 4).ToArray();
        game.tracks = Enumerable.Range(0, 4).Select(TrackPrefab).ToArray();
        game.trackPositions = new Vector3[4];
        game.trackAngles = new float[4];
        game.Cars = Enumerable.Range(0, CarNames.Length).Select(CarPrefab).ToArray();
        // The same slot formula as the AI and remote cars, for i = 0..3: x = 94, 98, 102 and 106,
        // all at z = -8.
        game.CarPositions = Enumerable.Range(0, 4).Select(i => OnLoop(0) + new Vector3(-6 + 4 * i, 0, -8)).ToArray();
        // Entry 0 is zero and entries 1 to 4 fall from 1000 to 100.
        game.positionRewardArray = new float[] { 0, 1000, 500, 250, 100 };
        game.waypointContainerArray = loops;
        game.coinPrefeb = Prefab(Make("Coin", null, typeof(CoinScript), typeof(BoxCollider)));
        // Five blank materials, Skybox0 to Skybox4, told apart only by their names.
        game.skybox = Enumerable.Range(0, 5).Select(i => new Material { name = "Skybox" + i }).ToArray();
        // These are the names AICar gives its cars, for i = 0..2.
        game.AICar1 = GameObject.Find("AI_Car_1");
        game.AICar2 = GameObject.Find("AI_Car_2");
        game.AICar3 = GameObject.Find("AI_Car_3");
        foreach (var name in new[] { "UserCar", "computerCarPrefabe", "cloneCoin", "carGameObject", "NextChkPoint" }) named[name] = null;
        // Wired only once all of GameScript's fields above are set and the five named entries
        // exist.
        Wire(game);
        Wire(ui.GetComponent<UIGameScript>());
    }

    /// <summary>A turn button: its first message answers the press, its second the release (moveForward).</summary>
    static void TurnButton(string path, string field, string press)
    {
        // Two UIButtonMessage components are added. GetComponents returns them in the order they
        // were added, so messages[0] answers the press and messages[1] the release.
        var go = Alias(At(path, typeof(UIButton), typeof(UIPanel), typeof(UIButtonMessage), typeof(UIButtonMessage), typeof(BoxCollider)), field);
        var messages = go.GetComponents<UIButtonMessage>();
        (messages[0].functionName, messages[0].trigger) = (press, AnimationOrTween.Trigger.OnPressTrue);
        (messages[1].functionName, messages[1].trigger) = ("moveForward", AnimationOrTween.Trigger.OnPressFalse);
    }

    /// <summary>A pedal: NamePress while held, NameRelease when let go.</summary>
    static void PressButton(string path, GameObject target, string field)
    {
        // Built the same way as the turn buttons, except that both messages below also get a
        // target.
        var go = Alias(At(path, typeof(UIButton), typeof(UIPanel), typeof(UIButtonMessage), typeof(UIButtonMessage), typeof(BoxCollider)), field);
        var messages = go.GetComponents<UIButtonMessage>();
        // The message names come from the object's name, e.g. an object named Brake sends
        // BrakePress when pressed and BrakeRelease when let go, both to the target.
        foreach (var (m, when, trigger) in new[] { (messages[0], "Press", AnimationOrTween.Trigger.OnPressTrue), (messages[1], "Release", AnimationOrTween.Trigger.OnPressFalse) })
            (m.target, m.functionName, m.trigger) = (target, go.name + when, trigger);
    }

    /// <summary>
    /// Reuses the home screen's builders at race paths. The language button here sends
    /// LanguageSelectionGameScene instead of LanguageSelection.
    /// </summary>
    static void RaceSettings(GameObject ui)
    {
        ControlSettings("Root2DRace/Camera/PanelSettings", ui, "LanguageSelectionGameScene");
        SoundButtons("Root2DRace/Camera/PanelSettings", ui);
        Widget<UITexture>("Root2DRace/Camera/PanelSettings/SettingsBG", "settingsBG");
        Button("Root2DRace/Camera/PanelSettings/BackSettings", ui);
    }

    /// <summary>The waypoints of a track: a loop of named children in driving order.</summary>
    static GameObject WaypointLoop(int track)
    {
        // Containers are named Waypoints1 to Waypoints4. Their children, Waypoint0 to Waypoint15,
        // sit at fractions i/16, so Waypoint4 is at (0, 0, 100).
        var loop = Make("Waypoints" + (track + 1), null);
        for (int i = 0; i < Waypoints; i++)
            Make("Waypoint" + i, loop.transform).transform.position = OnLoop((float)i / Waypoints);
        return loop;
    }

    static void AICar(int i, GameObject[] loops)
    {
        // Named AI_Car_1 to AI_Car_3, the names GameScene later looks up.
        var car = Make($"AI_Car_{i + 1}", null, typeof(Rigidbody), typeof(AudioSource), typeof(AICar_Script));
        // The body must be the first child, because Paint below takes car.transform.GetChild(0).
        Make($"AI_Car_{i + 1}_Body", car.transform, typeof(Renderer), typeof(CarTextureScript));
        // The plate points back to its car through carBody.
        var plate = Make($"AI_Plate_{i + 1}", car.transform, typeof(BoxCollider), typeof(AI_CarPlate));
        plate.GetComponent<AI_CarPlate>().carBody = car;
        var script = car.GetComponent<AICar_Script>();
        script.FrontLeftWheel = Make("FrontLeftWheel", car.transform, typeof(WheelCollider)).GetComponent<WheelCollider>();
        script.FrontRightWheel = Make("FrontRightWheel", car.transform, typeof(WheelCollider)).GetComponent<WheelCollider>();
        // Six gear ratios for an AI car, against four for a player car.
        script.GearRatio = new float[] { 4.3f, 2.5f, 1.7f, 1.3f, 1f, 0.8f };
        script.waypointContainerArray = loops;
        script.carId = i;
        script.speed = 1;
        Paint(car.transform.GetChild(0).gameObject);
        // Placed once its parts are on it, so that they move with it.
        car.transform.position = OnLoop(0) + new Vector3(-6 + 4 * i, 0, -8);
        // YawOnLoop(0) is 0, facing +z, which is the direction of travel at (100, 0, 0). Likewise
        // YawOnLoop(0.25) is -90, facing -x at (0, 0, 100).
        car.transform.eulerAngles = new Vector3(0, YawOnLoop(0), 0);
    }

    /// <summary>A track: finish line at the start of the loop, checkpoints 1..4 round it, the zones and the ground.</summary>
    static GameObject TrackPrefab(int track)
    {
        // Named Track1 to Track4.
        var root = Make("Track" + (track + 1), null);
        var finish = Make("FinishLine", root.transform, typeof(BoxCollider), typeof(FinishLineScript));
        // The finish line sits at fraction 0, at (100, 0, 0), level with the cars' start slots.
        finish.transform.position = OnLoop(0);
        for (int i = 1; i <= Checkpoints; i++)
        {
            var checkpoint = Make(i.ToString(), root.transform, typeof(BoxCollider));
            checkpoint.tag = "CheckPoint";
            // The checkpoints fall at fractions 1/5 to 4/5 (0.2, 0.4, 0.6, 0.8, that is 72, 144,
            // 216 and 288 degrees), so the gaps either side of the finish match the gaps between
            // them.
            checkpoint.transform.position = OnLoop((float)i / (Checkpoints + 1));
        }
        var wrongWay = Make("WrongWayTriggers", root.transform, typeof(BoxCollider), typeof(WrongwayDetector));
        // At fraction 0.1, 36 degrees round, turned to the travel yaw there, -36.
        wrongWay.transform.position = OnLoop(0.1f);
        wrongWay.transform.eulerAngles = new Vector3(0, YawOnLoop(0.1f), 0);
        // One turn zone a track: each zone's ShowDirection sets the one arrow every frame.
        Make(track % 2 == 0 ? "LeftTurn" : "RightTurn", root.transform, typeof(BoxCollider), typeof(ShowDirection)).transform.position = OnLoop(0.3f);
        var ground = Make("BottomSurface", root.transform, typeof(Renderer), typeof(BoxCollider), typeof(BottomSurfaceScript));
        // Five ground textures, Ground0 to Ground4.
        ground.GetComponent<BottomSurfaceScript>().textures = Enumerable.Range(0, 5).Select(i => Art("Ground" + i)).ToArray();
        // Each script in the track's tree is wired before the whole track becomes a prefab.
        foreach (var script in root.GetComponentsInChildren(typeof(MonoBehaviour))) Wire(script);
        return Prefab(root);
    }

    /// <summary>A player car: body, engine and sounds, speedometer, wheels, and the plate that meets the zones.</summary>
    static GameObject CarPrefab(int index)
    {
        // The name is the car's name with its spaces removed, the same form HomeScene puts in
        // arrayCarNames.
        var car = Make(CarNames[index].Replace(" ", ""), null, typeof(AudioSource), typeof(Rigidbody), typeof(Car), typeof(SoundController),
            typeof(CrashController), typeof(PlayerCar_Script), typeof(SpeedoMeterScript));
        var player = car.GetComponent<PlayerCar_Script>();
        player.FrontLeftWheel = Make("FrontLeftWheel", car.transform, typeof(WheelCollider)).GetComponent<WheelCollider>();
        player.FrontRightWheel = Make("FrontRightWheel", car.transform, typeof(WheelCollider)).GetComponent<WheelCollider>();
        // The four wheel objects are stored in named under their own names.
        foreach (var wheel in new[] { "WheelObjectFrontLeft", "WheelObjectFrontRight", "WheelObjectBackLeft", "WheelObjectBackRight" })
            named[wheel] = Make(wheel, car.transform);
        player.GearRatio = new float[] { 4.3f, 2.5f, 1.7f, 1.3f };
        car.GetComponent<SpeedoMeterScript>().topSpeed = 120;
        // Cars 1, 2 and 7 get CarTextureScriptCopy, the same choice the garage makes for its
        // models.
        bool copy = index == 1 || index == 2 || index == 7;
        Paint(Make("CarBody", car.transform, typeof(Renderer), typeof(BoxCollider), copy ? typeof(CarTextureScriptCopy) : typeof(CarTextureScript)));
        Make("Plate", car.transform, typeof(BoxCollider), typeof(CarPlate));
        // Wires each script on the car and its children before the car becomes a prefab.
        foreach (var script in car.GetComponentsInChildren(typeof(MonoBehaviour))) Wire(script);
        return Prefab(car);
    }
}

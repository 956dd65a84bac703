/*
 * Drives the racing scenes through the Play helpers and checks the in-race scripts: AI car
 * steering, gears, righting and checkpoint return, the waypoint-following computer car, player
 * input with nitro and tilt, sound zones, wrong-way alerts, turn arrows, the speedometer, the
 * chase camera and saved textures and music. Most tests start from Play.Race, which resets the
 * host, loads the menu and clicks Quick Race up to the green light. Each then types commands,
 * advances time with waits and reads public or private state. Private fields are read by
 * reflection through Play.Private.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CarTests
{
    /// <summary>
    /// Looks up the AI car script on the object named "AI_Car_" plus n, so AI(1) reads AI_Car_1.
    /// </summary>
    static AICar_Script AI(int n) => Play.Object("AI_Car_" + n).GetComponent<AICar_Script>();

    [Fact]
    public void AICarSteersTowardItsWaypointShiftsGearsAndMovesOnWithin25Units()
    {
        Play.Race();
        var ai = AI(1);
        // The waypoint list is indexed by the car's private currentWaypoint counter and cast to
        // Transform, so the test aims at whichever waypoint the car is heading for.
        var target = (Transform)ai.waypoints[Play.Private<int>(ai, "currentWaypoint")];
        // Placing the car 10 units right of and 40 behind the target puts the target ahead and to
        // the left, so the test expects a negative steer angle and positive drive torque.
        Play.Type($"move AI_Car_1 {target.position.x + 10} 0 {target.position.z - 40}", "wait 0.1");
        Assert.True(ai.FrontLeftWheel.steerAngle < 0);
        Assert.True(ai.FrontLeftWheel.motorTorque > 0);
        int before = Play.Private<int>(ai, "currentWaypoint");
        // Ten units short of the waypoint is inside the 25-unit reach, so after one short wait the
        // counter must have moved on by one, wrapping to 0 past the last of Scenes.Waypoints.
        Play.Type($"move AI_Car_1 {target.position.x} 0 {target.position.z - 10}", "wait 0.05");
        Assert.Equal((before + 1) % Scenes.Waypoints, Play.Private<int>(ai, "currentWaypoint"));
        // Forcing both front wheels to 2500 rpm should raise the engine pitch above 1 and put the
        // car in gear 4.
        ai.FrontLeftWheel.rpm = ai.FrontRightWheel.rpm = 2500;
        Play.Type("wait 0.1");
        Assert.InRange(ai.GetComponent<AudioSource>().pitch, 1.01f, 2f);
        Assert.Equal(4, ai.CurrentGear);
        var idle = AI(2);
        // A zero gear ratio on a second car checks that the torque it computes stays a finite
        // number rather than infinity or NaN.
        idle.GearRatio[idle.CurrentGear] = 0;
        Play.Type("wait 0.1");
        Assert.True(float.IsFinite(idle.FrontLeftWheel.motorTorque));
    }

    [Fact]
    public void AICarIsRightedStaysWithoutCheckpointAndReturnsToItsLastOne()
    {
        var game = Play.Race();
        var ai = AI(2);
        // Gives the car forward speed before it is tipped 90 degrees onto its side.
        Play.Type("set AI_Car_2 Rigidbody velocity 0,0,5");
        ai.transform.localEulerAngles = new Vector3(0, 0, 90);
        Play.Type("wait 2.2");
        // After 2.2 seconds the roll angle must be back to 0, compared to one decimal place.
        Assert.Equal(0, ai.transform.localEulerAngles.z, 1);
        // A car moved away without having passed any checkpoint must stay where it was put.
        Play.Type("move AI_Car_3 50 0 50", "wait 2.2");
        Assert.Equal(new Vector3(50, 0, 50), AI(3).transform.position);
        // Once checkpoint "2" is triggered, the game records it as the car's last checkpoint, and
        // after the same wait the car is placed back on it.
        Play.Type("trigger 2 AI_Car_3");
        Assert.Equal("2", game.GetLastCheckPoint("AI_Car_3"));
        Play.Type("wait 2.2");
        Assert.Equal(GameObject.Find("2").transform.position, AI(3).transform.position);
        Play.Type("stay WrongWayTriggers AI_Plate_1");
        Assert.False(Play.Private<bool>(AI(1), "isWrongWay"));
        // Turning the car 180 degrees while it stays in the wrong-way trigger flips the private
        // isWrongWay flag that was false when facing forward.
        Play.Type("move AI_Car_1 0 0 0 180", "stay WrongWayTriggers AI_Plate_1");
        Assert.True(Play.Private<bool>(AI(1), "isWrongWay"));
        // Marking the first AI car's race as over should raise its drag to 1000 within about two
        // seconds, which stops it.
        game.aiCarReceOver[0] = true;
        Play.Type("wait 2.1");
        Assert.Equal(1000, AI(1).GetComponent<Rigidbody>().drag);
    }

    [Fact]
    public void ComputerCarGlidesToItsFirstWaypointInOneSecond()
    {
        // Builds a bare scene: a Loop parent holding waypoints at x=10 and x=20, plus an empty
        // Computer object at the origin.
        Play.Scene(() =>
        {
            var loop = Scenes.Make("Loop", null);
            Scenes.Make("W0", loop.transform).transform.position = new Vector3(10, 0, 0);
            Scenes.Make("W1", loop.transform).transform.position = new Vector3(20, 0, 0);
            Scenes.Make("Computer", null);
        });
        // The script is added at run time and pointed at Loop by name.
        Play.Type("add Computer ComputerCar_Script", "set Computer ComputerCar_Script wayPointContainer Loop");
        Host.Run(0.5f);
        // Half a second in, the car is about halfway to the first waypoint, so x lies between 4
        // and 6.
        Assert.InRange(GameObject.Find("Computer").transform.position.x, 4, 6);
        Host.Run(0.6f);
        // By 1.1 seconds the car sits exactly on the first waypoint at (10, 0, 0), not past it
        // toward the second.
        Assert.Equal(new Vector3(10, 0, 0), GameObject.Find("Computer").transform.position);
    }

    [Fact]
    public void PlayerCarTurnsDrivesWithNitroPitchAndTilt()
    {
        // Control 2 selects the on-screen button steering used below.
        var game = Play.Race(("Control", 2));
        var car = game.GetCarObject();
        var player = car.GetComponent<PlayerCar_Script>();
        Play.Type("wait 0.05");
        // With no steering input, each front wheel gets 600 / 1.7, about 352.94, of torque.
        Assert.Equal(600 / 1.7f, player.FrontLeftWheel.motorTorque, 2);
        Play.Type("press ButtonLeftTurn", "wait 0.05");
        Assert.Equal(-1, player.move);
        // Holding the left button sets move to -1 and cuts torque to a third, about 117.65.
        Assert.Equal(600 / 1.7f / 3, player.FrontLeftWheel.motorTorque, 2);
        Play.Type("release ButtonLeftTurn", "wait 0.05");
        Assert.Equal(0, player.move);
        // Starting nitro shifts to gear 3, and after five more seconds the car is back in gear 2.
        Play.Type($"send {car.name} startNitro", "wait 0.05");
        Assert.Equal(3, player.CurrentGear);
        Play.Type("wait 5");
        Assert.Equal(2, player.CurrentGear);
        // At 1000 rpm on both front wheels the engine pitch is expected to be about 1.567, and the
        // rear wheel mesh must have turned.
        player.FrontLeftWheel.rpm = player.FrontRightWheel.rpm = 1000;
        var wheel = player.WheelObjectBackLeft.transform.rotation;
        Play.Type("wait 0.05");
        Assert.Equal(1.5666f, car.GetComponent<AudioSource>().pitch, 3);
        Assert.NotEqual(wheel, player.WheelObjectBackLeft.transform.rotation);
        // With button steering still selected, tilting the device leaves move at 0.
        Play.Type("tilt 0 0.25 0", "wait 0.05");
        Assert.Equal(0, player.move);
        // After switching to accelerometer steering through the pause and settings menus, the same
        // 0.25 tilt steers left at reduced torque.
        Play.Type("click Pause", "click Settings", "click SteeringAccelerometer", "click BackSettings", "click Resume", "wait 0.05");
        Assert.Equal(-1, player.move);
        Assert.Equal(600 / 1.7f / 3, player.FrontLeftWheel.motorTorque, 2);
        // A 0.05 tilt is too small to steer, so full torque returns.
        Play.Type("tilt 0 0.05 0", "wait 0.05");
        Assert.Equal(600 / 1.7f, player.FrontLeftWheel.motorTorque, 2);
    }

    [Fact]
    public void SoundZoneFadesTheCarSoundsInAndOut()
    {
        // Builds a car with an engine audio source and sound controller, and a box-collider zone
        // carrying the sound toggler.
        Play.Scene(() =>
        {
            Scenes.Make("Car", null, typeof(AudioSource), typeof(SoundController));
            Scenes.Make("Zone", null, typeof(BoxCollider), typeof(SoundToggler));
        });
        var engine = GameObject.Find("Car").GetComponent<AudioSource>();
        // Leaving the zone fades the engine out: about half volume at 0.5 seconds and silent by
        // 1.1 seconds.
        Play.Type("exit Zone Car", "wait 0.5");
        Assert.InRange(engine.volume, 0.4f, 0.6f);
        Play.Type("wait 0.6");
        Assert.Equal(0, engine.volume);
        // Re-entering the zone fades it back to full volume within 1.1 seconds.
        Play.Type("trigger Zone Car", "wait 1.1");
        Assert.Equal(1, engine.volume);
    }

    [Fact]
    public void WrongWayShowsTheBlinkingLabelAndAlertUntilTurnedRound()
    {
        // Effect 1 turns on sound effects so the alert clip can play.
        var game = Play.Race(("Effect", 1));
        var car = game.GetCarObject();
        var label = Commands.All().Single(g => g.name == "LabelWrongWay");
        // The car is placed on the track facing backwards inside the wrong-way trigger.
        Play.Type($"move {car.name} 80 0 60 180", "stay WrongWayTriggers Plate", "wait 1.1");
        Assert.True(game.IsWrongWay());
        Assert.True(label.activeSelf);
        // The label colour is sampled and read again half a second later; a different value shows
        // that it blinks.
        var colour = label.GetComponent<UILabel>().color;
        Play.Type("wait 0.5");
        Assert.NotEqual(colour, label.GetComponent<UILabel>().color);
        Assert.Contains(car.GetComponents<AudioSource>(), s => s.clip?.name == "wrongWayAlertClip" && s.isPlaying);
        // Facing forward again inside the trigger clears the flag, hides the label and stops the
        // alert.
        Play.Type($"move {car.name} 80 0 60 0", "stay WrongWayTriggers Plate", "wait 1.1");
        Assert.False(game.IsWrongWay());
        Assert.False(label.activeSelf);
        Assert.DoesNotContain(car.GetComponents<AudioSource>(), s => s.clip?.name == "wrongWayAlertClip" && s.isPlaying);
        // Once the game is over, facing backwards no longer counts as wrong way.
        game.isGameOver = true;
        Play.Type($"move {car.name} 80 0 60 180", "stay WrongWayTriggers Plate");
        Assert.False(game.IsWrongWay());
    }

    [Fact]
    public void TurnZoneShowsItsArrowUntilThePlateLeaves()
    {
        // SelectedTrack 0 loads the track whose LeftTurn zone is triggered below.
        Play.Race(("SelectedTrack", 0));
        var arrow = Commands.All().Single(g => g.name == "SpriteLeftRight").GetComponent<UISprite>();
        // An extra RightTurn zone is added to the scene before the left-turn triggers.
        Scenes.Make("RightTurn", null, typeof(BoxCollider), typeof(ShowDirection));
        Play.Type("trigger LeftTurn Plate", "wait 0.05");
        // Entering the left-turn zone shows the left arrow sprite at full alpha; leaving it hides
        // the sprite.
        Assert.Equal(("direction_left", 1f), (arrow.spriteName, arrow.alpha));
        Play.Type("exit LeftTurn Plate", "wait 0.05");
        Assert.Equal(0, arrow.alpha);
    }

    [Fact]
    public void SpeedometerShowsMphAndLightsBarsByShareOfTopSpeed()
    {
        var game = Play.Race();
        var car = game.GetCarObject().name;
        // At 10 m/s the label reads 22, since 10 m/s is about 22.4 mph, shown as a whole number.
        Play.Type($"set {car} Rigidbody velocity 0,0,10", "wait 0.5");
        Assert.Equal("22", Play.Text("LabelSpeed"));
        // The eighteen speed bars are found by name, SpriteBar0 to SpriteBar17.
        var bars = Enumerable.Range(0, 18).Select(i => Commands.All().Single(g => g.name == "SpriteBar" + i).GetComponent<UISprite>()).ToArray();
        // At 10 m/s three bars are lit blue; at 60 m/s fifteen are blue and the last three red.
        Assert.Equal(3, bars.Count(b => b.spriteName == "blueTab"));
        Play.Type($"set {car} Rigidbody velocity 0,0,60", "wait 0.5");
        Assert.Equal(15, bars.Count(b => b.spriteName == "blueTab"));
        Assert.Equal(3, bars.Count(b => b.spriteName == "redTab"));
    }

    [Fact]
    public void ChaseCameraSettlesBehindAndAboveTheCar()
    {
        var game = Play.Race();
        // Five seconds gives the camera time to settle before its position is compared exactly.
        Play.Type("wait 5");
        var car = game.GetCarObject().transform.position;
        var camera = Camera.main.transform;
        // The camera ends 3.5 units above and 8 behind the car and looks straight at it, within
        // one decimal place of 0 degrees.
        Assert.Equal(car + new Vector3(0, 3.5f, -8), camera.position);
        Assert.Equal(0, Vector3.Angle(camera.forward, car - camera.position), 1);
    }

    [Fact]
    public void AICarOnTheGroundReturnsToItsCheckpointUnlessItHasLeftTheGround()
    {
        Play.Race();
        // The car passes checkpoint 1, is moved away, then touches and leaves the ground surface.
        Play.Type("set AI_Car_1 Rigidbody velocity 0,0,10", "trigger 1 AI_Car_1", "move AI_Car_1 50 0 50",
            "collide AI_Car_1 BottomSurface", "separate AI_Car_1 BottomSurface", "wait 2.5");
        // Having left the ground, it is not sent back and stays at (50, 0, 50).
        Assert.Equal(new Vector3(50, 0, 50), AI(1).transform.position);
        // Touching the ground again, with no separation afterwards, returns it to checkpoint 1
        // after 2.5 seconds.
        Play.Type("collide AI_Car_1 BottomSurface", "wait 2.5");
        Assert.Equal(GameObject.Find("1").transform.position, AI(1).transform.position);
    }

    [Fact]
    public void TexturesAndMusicFollowTheSavedChoices()
    {
        // Color 2, background 4 and car 0 are saved before the race starts.
        var game = Play.Race(("Color", 2), ("SelectedBackground", 4), ("SelectedCar", 0));
        var shown = Play.Shown();
        // The show output lists each renderer with its colour or texture, so the checks match
        // those lines as text.
        Assert.Contains("renderer CarBody red\n", shown);
        Assert.Contains("renderer BottomSurface RGBA(1.00, 1.00, 1.00, 1.00) [Ground4]", shown);
        // SetColor(5) changes the body straight away to purple, printed as RGBA(0.50, 0.00, 0.50,
        // 1.00).
        game.GetCarObject().transform.Find("CarBody").GetComponent<CarTextureScript>().SetColor(5);
        Assert.Contains("renderer CarBody RGBA(0.50, 0.00, 0.50, 1.00)", Play.Shown());
        Play.Fresh();
        // With Sound set to 0 the menu music still starts, but muted.
        PlayerPrefs.SetInt("Sound", 0);
        Host.LoadScene("LoadingScene");
        var music = GameObject.Find("AudioListener").GetComponent<BackgroundAudioScript>();
        // The music is not yet playing 5.4 seconds after the loading scene opens, and is playing,
        // looping and muted 0.2 seconds later.
        Play.Type("wait 5.4");
        var source = music.GetComponent<AudioSource>();
        Assert.False(source.isPlaying);
        Play.Type("wait 0.2");
        Assert.True(source.isPlaying && source.loop && source.mute);
        music.SetMute(false);
        // SetVolume sets the volume to 0.8, and the earlier SetMute(false) has already unmuted it.
        Play.Type("send AudioListener SetVolume");
        Assert.Equal(0.8f, source.volume);
        Assert.False(source.mute);
    }
}

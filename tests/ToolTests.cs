/*
 * Checks standalone helper components. Each test builds a small scene and adds the component
 * through the editor command. It then reads the GUI calls the component draws, its fields, or the
 * objects it moves.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolTests
{
    /// <summary>A scene with a camera and an empty object, to which the editor adds the tool.</summary>
    static GameObject Tool(string component)
    {
        // The MainCamera tag gives Camera.main a value for the added component.
        Play.Scene(() =>
        {
            Scenes.Make("Main Camera", null, typeof(Camera)).tag = "MainCamera";
            Scenes.Make("Tool", null);
        });
        Play.Type($"add Tool {component}");
        return GameObject.Find("Tool");
    }

    [Fact]
    public void FpsShowsFramesPerSecondAfterHalfASecond()
    {
        Tool("FPS");
        Play.Type("wait 1");
        Assert.Contains("label \"50.00\" at (500, 10, 50x50)", Host.GuiDrawn);
    }

    [Fact]
    public void FlareGoesOutOnlyWhileAColliderStandsBetweenItAndTheCamera()
    {
        var tool = Tool("LensFlare");
        tool.GetComponent<LensFlare>().brightness = 0.7f;
        Scenes.Make("Wall", null, typeof(BoxCollider));
        // The flare's own collider holds the ray's start; the wall behind it is not in the way.
        Play.Type("add Tool BoxCollider", "add Tool FlareFade", "move Tool 0 0 10", "move Wall 0 0 11", "wait 0.1");
        // With the wall behind the flare, the brightness stays at 0.7 and the object stays on
        // layer 0.
        Assert.Equal(0.7f, tool.GetComponent<LensFlare>().brightness);
        Assert.Equal(0, tool.layer);
        // A default unit box at y 0.4 still spans y 0, so it crosses the sight line along the z
        // axis and the flare drops to 0. Raised to 0.6, its lower face sits at 0.1, the line
        // passes under it and 0.7 returns.
        Play.Type("move Wall 0 0.4 5", "wait 0.1");
        Assert.Equal(0, tool.GetComponent<LensFlare>().brightness);
        Play.Type("move Wall 0 0.6 5", "wait 0.1");
        Assert.Equal(0.7f, tool.GetComponent<LensFlare>().brightness);
    }

    [Fact]
    public void LerpMoveButtonSendsTheObjectTowardFifty()
    {
        var tool = Tool("LerpScript");
        Play.Type("move Tool 10 3 7");
        // y and z are exact, but x only has to lie between 10 and 11.
        Assert.Equal((3f, 7f), (tool.transform.position.y, tool.transform.position.z));
        Assert.InRange(tool.transform.position.x, 10, 11);
        // The GUI click at (20, 15) sets the target x to 50. Within 0.05 s the object has moved at
        // least 0.5 past its start, and after 5 s it lies within 1 of 50.
        Play.Type("gui 20 15", "wait 0.05");
        var lerp = tool.GetComponent<LerpScript>();
        Assert.Equal(50f, lerp.newPos.x);
        Assert.InRange(tool.transform.position.x, lerp.oldPos.x + 0.5f, 50);
        Play.Type("wait 5");
        Assert.InRange(tool.transform.position.x, 49, 50);
    }

    [Fact]
    public void WheelTestShowsWhetherTheWheelTouchesTheGround()
    {
        var car = Play.Race().GetCarObject().name;
        // Touching BottomSurface draws True, and touching another car draws False.
        Play.Type($"add {car} WheelCollisionTest", $"collide {car} BottomSurface");
        Assert.Contains("label \"True\" at (200, 300, 100x50)", Host.GuiDrawn);
        Play.Type($"collide {car} AI_Car_1");
        Assert.Contains("label \"False\" at (200, 300, 100x50)", Host.GuiDrawn);
    }

    [Fact]
    public void CalPosOrdersTheFourCarsByLap()
    {
        Tool("testScript");
        // The click at (650, 110) presses the tool's button, which draws the ranking with the
        // user's car first and AI_Car2 fourth.
        Play.Type("gui 650 110");
        Assert.Contains("label \"1st :User Car\" at (200, 120, 200x20)", Host.GuiDrawn);
        Assert.Contains("label \"4th :AI_Car2\" at (200, 150, 200x20)", Host.GuiDrawn);
    }

    [Fact]
    public void EditorToolsSetTheLineTextureDrawWaypointsAndSelectionButtons()
    {
        var tool = Tool("Renderer");
        Play.Type("add Tool CoinLine", "set Tool CoinLine LineTexture line", "add Tool DrawWaypointGizmos_Script", "add Tool MultiplayerSelectionScript");
        // A child named Waypoint at (3, 0, 4) is drawn as a gizmo sphere of radius 1.
        Scenes.Make("Waypoint", tool.transform).transform.position = new Vector3(3, 0, 4);
        Play.Type("send Tool OnDrawGizmos", "wait 0.05");
        // The line texture set on CoinLine ends up on the renderer's material and as the GUI box
        // background.
        Assert.Equal("line", tool.GetComponent<Renderer>().material.mainTexture.name);
        Assert.Equal("line", GUI.skin.box.normal.background.name);
        Assert.True(Play.Logged("Gizmo sphere at (3.0, 0.0, 4.0) r 1"));
        Assert.Contains("button \"Wifi\" at (960, 335, 100x50)", Host.GuiDrawn);
    }
}

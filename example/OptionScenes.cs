// The older option screens as the host builds them: the track gallery (TrackOptionsScene) and the
// location gallery (BackgroundOptionsScene), each with the loader on the camera and the buttons
// named after the messages they send.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Blank textures named "name 1" to "name count": Gallery("track", 3) gives "track 1", "track
    /// 2" and "track 3".
    /// </summary>
    static Texture2D[] Gallery(string name, int count) => Enumerable.Range(1, count).Select(i => Art($"{name} {i}")).ToArray();

    /// <summary>
    /// Shared frame of both screens: the main camera carries the LoadingScript that ShowLoader
    /// looks up, and the UI object is named UIGameObject because the option scripts find
    /// BaseGUIScriptNGUI by that name.
    /// </summary>
    static GameObject OptionScene(params Type[] scripts)
    {
        MainCamera(typeof(LoadingScript));
        MenuMusic();
        return Make("UIGameObject", null, new[] { typeof(AudioSource), typeof(MediaPlayer), typeof(BaseGUIScriptNGUI) }.Concat(scripts).ToArray());
    }

    static void TrackOptionsScene()
    {
        var ui = OptionScene(typeof(TrackOptionScriptNGUI));
        // One grid cell per track price, each sending TrackSelect to the UI object.
        for (int i = 0; i < TrackPrices.Length; i++) Button($"UI Root/Camera/TrackGrid/{i}", ui, null, null, "TrackSelect");
        // The name table ignores case, so Wire finds this grid for the trackGrid field.
        At("UI Root/Camera/TrackGrid", typeof(UICenterOnChild));
        foreach (var name in new[] { "ShowPreviousImage", "ShowNextImage", "SelectTrack", "ShowCarScene" }) Button("UI Root/Camera/" + name, ui);
        var tracks = ui.GetComponent<TrackOptionScriptNGUI>();
        tracks.gallery_iPhone = tracks.gallery_iPad = Gallery("track", TrackPrices.Length);
        tracks.gallery_iPhoneUnlock = tracks.gallery_iPadUnlock = Gallery("track unlocked", TrackPrices.Length);
        // Dropping the first price lines amount up with amount[selectedIndex - 1], so the track at
        // index 2 costs TrackPrices[2].
        tracks.amount = TrackPrices.Skip(1).ToArray();
        foreach (var script in ui.GetComponents<MonoBehaviour>()) Wire(script);
    }

    static void BackgroundOptionsScene()
    {
        var ui = OptionScene(typeof(BackgroundOptionsScriptNGUI));
        for (int i = 0; i < 5; i++) Button($"UI Root/Camera/LocationGrid/{i}", ui, null, null, "LocationSelect");
        At("UI Root/Camera/LocationGrid", typeof(UICenterOnChild));
        foreach (var name in new[] { "ShowPreviousImage", "ShowNextImage", "SaveInfoAndGotoNextScene", "ShowTrackScene" }) Button("UI Root/Camera/" + name, ui);
        var gallery = Make("Gallery", null, typeof(BackgroundOptionsScript));
        // Two script types share these field names, so reflection sets them; each script gets its
        // own arrays.
        foreach (var script in new MonoBehaviour[] { ui.GetComponent<BackgroundOptionsScriptNGUI>(), gallery.GetComponent<BackgroundOptionsScript>() })
        {
            script.GetType().GetField("gallery_iPhone").SetValue(script, Gallery("location", 5));
            script.GetType().GetField("gallery_iPad").SetValue(script, Gallery("location", 5));
        }
        foreach (var script in ui.GetComponents<MonoBehaviour>().Concat(gallery.GetComponents<MonoBehaviour>())) Wire(script);
    }
}

/*
 * Builds a bare scene with a main camera, the game UI script and a language button, and checks
 * that each click toggles the language between English and Chinese. The settings background
 * texture follows, gaining the _Chinese suffix, and no host errors are raised.
 */
using UnityEngine;
using Xunit;

public class LanguageTests
{
    [Fact]
    public void LanguageClickSwitchesToChineseAndRaceSettingsFollow()
    {
        Play.Scene(() =>
        {
            var camera = Scenes.Make("Main Camera", null, typeof(Camera), typeof(GooglePlay));
            // The MainCamera tag is what lets Unity's Camera.main find this object.
            camera.tag = "MainCamera";
            Scenes.Wire(Scenes.Make("UIGameObject", null, typeof(UIGameScript)).GetComponent<UIGameScript>());
            Scenes.Make("ButtonLanguage", null, typeof(LanguageSelection));
        });
        var settings = GameObject.Find("UIGameObject").GetComponent<UIGameScript>().settingsBG;
        Assert.Equal("SettingsGameScene/sound settings popup", settings.mainTexture.name);

        Commands.Click(GameObject.Find("ButtonLanguage"));

        Assert.Equal("Chinese", Localization.instance.currentLanguage);
        Assert.Equal("SettingsGameScene/sound settings popup_Chinese", settings.mainTexture.name);
        Commands.Click(GameObject.Find("ButtonLanguage"));
        Assert.Equal("English", Localization.instance.currentLanguage);
        Assert.Empty(Host.Errors);
    }
}

/*
 * Checks the splash scene. The logo texture follows the stored language, ad interstitials are
 * cached at start, and the logo tweens into place. The game then moves on through the loading
 * scene to the home screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SplashTests
{
    [Fact]
    public void EnglishSplashShowsLogoCachesAdsPlaysTweensAndLoadsHome()
    {
        Play.Start();
        Host.Step();
        var logo = GameObject.Find("TextureLogo");
        Assert.Equal("TallevioLogo/Logo", logo.GetComponent<UITexture>().mainTexture.name);
        // Seven locations are cached in this order; the last word of each log line is the
        // location.
        Assert.Equal(new[] { "InApps", "Garage", "TrackSelection", "Help", "Settings", "Sound", "LocationSelection" },
            Play.Log.Where(l => l.StartsWith("Chartboost: interstitial cached for ")).Select(l => l.Split(' ').Last()));
        Assert.True(logo.transform.localPosition.y > 300, "the logo drops in from above");
        float highest = 0;
        // Once the first position tween is disabled, the highest y the logo reaches must be 10, to
        // three decimal places.
        for (int frame = 0; frame < 100; frame++, Host.Step())
            if (!logo.GetComponents<TweenPosition>()[0].enabled) highest = System.Math.Max(highest, logo.transform.localPosition.y);
        Assert.Equal(10f, highest, 3);
        // LoadingScene is checked at 1.9 s and HomeScreen 0.2 s later.
        Host.Run(1.9f);
        Assert.Equal("LoadingScene", Host.Scene);
        Host.Run(0.2f);
        Assert.Equal("HomeScreen", Host.Scene);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ChineseSplashShowsChineseLogo()
    {
        Play.Fresh();
        PlayerPrefs.SetString("Language", "Chinese");
        Host.LoadScene("LoadingScene");
        Host.Step();
        Assert.Equal("TallevioLogo/Logo_Chinese", GameObject.Find("TextureLogo").GetComponent<UITexture>().mainTexture.name);
    }
}

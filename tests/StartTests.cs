/*
 * Smoke test of the main path from splash to a running race, with no errors logged. It checks
 * scene names, the start-of-race labels, and that a position label of the form n/4 appears after
 * the countdown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void SplashLeadsHomeAndQuickRaceStartsTheRace()
    {
        Play.Start();
        Commands.Run("wait 5");
        Assert.Equal("HomeScreen", Host.Scene);
        Assert.True(GameObject.Find("PanelHomeScreen").activeSelf);
        Commands.Run("click QuickRace");
        Commands.Run("wait 6");
        Assert.Equal("GameScene", Host.Scene);
        Assert.Equal("1/3", GameObject.Find("LabelLap").GetComponent<UILabel>().text);
        Assert.Equal("StartRace/countdown", GameObject.Find("TextureCountDown").GetComponent<UITexture>().mainTexture.name);
        Assert.NotNull(GameObject.Find("AI_Car_3"));
        Commands.Run("wait 5");
        Assert.Matches("^[1-4]/4$", GameObject.Find("LabelPosition").GetComponent<UILabel>().text);
        Assert.Empty(Host.Errors);
    }
}

/*
 * Covers the add-ons shop and the rewarded video on the home screen. Purchases start from clicks
 * and are completed or failed through the billing callbacks. Each test checks the stored coin
 * count, price labels, logged events and which panels are shown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
    [Fact]
    public void UnpaidCoinPackShowsTheFailureAndAddsNothing()
    {
        Play.Home(("VartualAmount", 100f));
        Assert.True(Play.Logged("GoogleIAB: billing started"));
        Play.Type("click AddOns");
        Assert.Equal("$100", Play.Text("LabelInAppCoins"));
        // No purchase callback follows this click, so the pack fails and shows the payment
        // message.
        Play.Type("click MoreGames", "click BronzePack");
        Assert.True(Play.Logged("Chartboost: more apps shown"));
        Assert.True(Play.Logged("GoogleIAB: purchase com.tallevio.bronzepack.2"));
        Assert.Equal("Purchase failed: the payment was not made.", Play.Text("LabelWait"));
        Assert.True(Play.Open("TextureMessageAppStore"));
        // The message hides after 2.6 s and the wait label returns to its default text, while the
        // coin count stays at 100.
        Play.Type("wait 2.6");
        Assert.False(Play.Open("TextureMessageAppStore"));
        Assert.Equal("Please Wait ...", Commands.All().Single(g => g.name == "LabelWait").GetComponent<UILabel>().text);
        Assert.Equal(100, Play.Coins);
    }

    [Fact]
    public void PaidPackAddsCoinsAndPaidAdRemovalDropsTheBanner()
    {
        Play.Home();
        Play.Type("click AddOns", "click GoldPack");
        // The success callback is called directly for the clicked pack, adding 12000 coins, shown
        // with a thousands separator.
        GoogleIAB.purchaseSucceeded("com.tallevio.goldpack.2");
        Assert.Equal(12000, Play.Coins);
        Assert.Equal("$12,000", Play.Text("LabelInAppCoins"));
        Assert.True(Play.Logged("Flurry: InApp Purchased {Type=12000 Coins}"));
        Play.Type("click AdRemoval");
        // A successful ad-removal purchase stores IsAdsRemoved as 1, hides the button and clears
        // the banner.
        GoogleIAB.purchaseSucceeded("com.tallevio.removeads.1");
        Assert.Equal(1, PlayerPrefs.GetInt("IsAdsRemoved"));
        Assert.False(Play.Open("AdRemoval"));
        Assert.Null(MoPubAndroid.Banner);
        Commands.All().Single(g => g.name == "TextureConnectingAppStore").SetActive(true);
        // A cancelled purchase hides the connecting overlay, even when that overlay was turned on
        // by hand.
        GoogleIAB.purchaseCancelled("cancelled");
        Assert.False(Play.Open("TextureConnectingAppStore"));
    }

    [Fact]
    public void VideoRewardAddsCoinsOnceForTheMenuKey()
    {
        Play.Home();
        Assert.True(Play.Open("VideoAds"));
        // Watching the menu video grants 800 coins and hides the button.
        Play.Type("click VideoAds");
        Assert.Equal(800, Play.Coins);
        Assert.DoesNotContain(Commands.All(), g => g.name == "VideoAds" && g.activeSelf);
        Assert.Equal("$800", Commands.All().Single(g => g.name == "LabelCarCoins").GetComponent<UILabel>().text);
        var video = Play.Object("UIGameObject").GetComponent<ApplifierVideo>();
        // A completion for another key, or a second one for main_menu, leaves the total at 800.
        video.ApplifierImpactVideoCompleted("other", false);
        video.ApplifierImpactVideoCompleted("main_menu", true);
        Assert.Equal(800, Play.Coins);
        // A campaigns-available message shows the video button again.
        Play.Type("send UIGameObject ApplifierImpactCampaignsAvailable");
        Assert.True(Play.Open("VideoAds"));
    }

    [Fact]
    public void LeaderBoardShowsWithAndWithoutAdsAndScoresPostAsHundredths()
    {
        Play.Home(("IsAdsRemoved", 1));
        Assert.False(Commands.All().Single(g => g.name == "AdRemoval").activeSelf);
        Assert.False(Commands.All().Single(g => g.name == "SpriteAdRemoval").activeSelf);
        Assert.True(Play.Logged("Authenticate Player To GooglePlayGames Success: False"));
        Play.Type("click LeaderBoard");
        Assert.True(Play.Logged("Social: leaderboard shown"));
        Assert.Empty(Host.Errors);
        Social.Reported.Clear();
        // The time "01 : 23 : 05" is 83 s and 5 hundredths, posted as 8305. Board index 2 posts to
        // LEADERBOARD_ID_3 and is stored as lBoard.
        Camera.main.GetComponent<GooglePlay>().PostScore("01 : 23 : 05", 2);
        Assert.Equal((8305L, "LEADERBOARD_ID_3"), Social.Reported.Single());
        Assert.Equal(2, PlayerPrefs.GetInt("lBoard"));
    }
}

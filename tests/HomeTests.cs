/*
 * Tests the home scene's ads, purchase and restore buttons, and saved settings, using SceneTest's
 * helpers to load scenes, click buttons by name and read the shared Host log. The settings test
 * writes PlayerPrefs and then clears MainGame's static instance field, so that the next
 * MainGame.Instance is built from those prefs. The purchase and restore tests first click with the
 * product unpaid and check that nothing changes. They then click again inside ClickWhilePaid, and
 * AssertAdsRemoved checks the button, the flag, the saved pref and the banner log together.
 */
using System.Linq;
using System.Reflection;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeTests : SceneTest {
    private static Button AdFree() { return Find<Button>("btnAdFree"); }

    [Fact]
    public void SavedSettingsComeBackOnRestart() {
        PlayerPrefs.SetInt(Constants.PLAYER_BEST_SCORE, 12);
        PlayerPrefs.SetInt(Constants.PLAYER_PREF_STORE_REMOVE_ADS, 1);
        // A restart: the next MainGame.Instance is made anew
        typeof(MainGame).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Assert.Equal(12, MainGame.Instance.bestScore);
        Assert.True(MainGame.Instance.isRemovedAds);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AdsShowOnStartUnlessRemoved(bool removed) {
        MainGame.Instance.isRemovedAds = removed;
        Load("home");
        // The expected ad lines, in the order they must appear in the log.
        string[] ads = { "AdMob: banner loaded ''", "HZInterstitialAd: shown 'default'", "AdMob: banner shown", "AdMob: banner at gravity 49" };
        // Lines starting with " ***" are dropped, so that only ad lines are compared, in order.
        // With ads removed, no ad line may appear at all.
        Assert.Equal(removed ? new string[0] : ads, Host.Log.Where(line => !line.StartsWith(" ***")));
        Assert.Equal(!removed, AdFree().interactable);
    }

    [Fact]
    public void AdFreePurchaseRemovesAdsOnlyWhenPaid() {
        Load("home");
        Click("btnAdFree");
        // Without the paid flag the purchase is logged as failed, and the button and flag stay as
        // they were.
        Assert.True(Logged(" *** purchaseFailedEvent  not paid: unlock_all"));
        Assert.True(AdFree().interactable);
        Assert.False(MainGame.Instance.isRemovedAds);
        ClickWhilePaid("btnAdFree");
        AssertAdsRemoved();
    }

    [Fact]
    public void RestoreGivesBackAnOwnedAdFreeProduct() {
        Load("home");
        Click("btnRestore");
        Assert.True(AdFree().interactable);
        Assert.False(MainGame.Instance.isRemovedAds);
        ClickWhilePaid("btnRestore");
        AssertAdsRemoved();
    }

    // Clicks while the billing stand-in holds the ad-free product as paid
    private static void ClickWhilePaid(string button) {
        // The finally block clears the paid flag even if the click throws. Otherwise the product
        // would stay paid in the global state for later tests.
        GoogleIAB.SetPaidForTesting(AdNetworkID_Android.AD_FREE_INAPP_ID, true);
        try {
            Click(button);
        } finally {
            GoogleIAB.SetPaidForTesting(AdNetworkID_Android.AD_FREE_INAPP_ID, false);
        }
    }

    private static void AssertAdsRemoved() {
        Assert.False(AdFree().interactable);
        Assert.True(MainGame.Instance.isRemovedAds);
        // A saved 1 is what SavedSettingsComeBackOnRestart reads back as isRemovedAds after a
        // restart.
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.PLAYER_PREF_STORE_REMOVE_ADS));
        Assert.True(Logged("AdMob: banner stopped"));
    }

    [Fact]
    public void InternetCheckFollowsTheReachability() {
        Load("home");
        // The expected value is taken from the live reachability, so the test holds whether or not
        // a connection is present.
        Assert.Equal(Application.internetReachability != NetworkReachability.NotReachable, Find<StoreScript>("HomeScreen").isInternetConnected());
    }
}

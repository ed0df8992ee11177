/*
 * xUnit tests that drive the main scene through a test host. Each test starts "main_scene", feeds
 * input commands such as "click btn_play" to Run, then checks the returned log text, PlayerPrefs
 * values and scene objects. Values set before Host.Start, such as PlayerPrefs keys or GoogleIAB
 * flags, decide what the scene does on start. The tests also touch static state: PlayerPrefs,
 * GoogleIAB, Application.internetReachability and Engine.quit.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainSceneTests : GameTest
{
    [Fact]
    public void StartSetsFreshPrefsAndShowsAdsUnlessAdFree()
    {
        Host.Start("main_scene");
        string log = Run();
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.PLAYER_PREF_SOUND));
        // The default of -1 would show that the key was never written, so this checks that start
        // stores an explicit 0.
        Assert.Equal(0, PlayerPrefs.GetInt(Constants.PLAYER_AD_FREE, -1));
        Assert.Equal(100, PlayerPrefs.GetInt(Constants.PLAYER_AD_SS_INDEX));
        Assert.Contains("AdMob: banner started", log);
        Assert.True(Find<AudioSource>("BackgroundMusic").isPlaying);

        // With ad-free already stored, the second start must log no AdMob lines at all and disable
        // the ad-free button.
        PlayerPrefs.SetInt(Constants.PLAYER_AD_FREE, 1);
        Host.Start("main_scene");
        Assert.DoesNotContain("AdMob", Run());
        Assert.False(Find<Button>("btn_adfree").interactable);
    }

    [Fact]
    public void PlayLoadsTheDressUpScene()
    {
        Host.Start("main_scene");
        Assert.Contains("play ClickSounds", Run("click btn_play"));
        Assert.NotNull(GameObject.Find("btn_dress"));
    }

    [Fact]
    public void AdFreeIsBoughtOnlyWhenTheStorePays()
    {
        Host.Start("main_scene");
        string log = Run("click btn_adfree");
        // GoogleIAB.purchasesSucceed is still false here, so the purchase fails. The banner keeps
        // running, the pref stays 0 and the button stays usable.
        Assert.Contains("purchaseFailedEvent", log);
        Assert.DoesNotContain("banner stopped", log);
        Assert.Equal(0, PlayerPrefs.GetInt(Constants.PLAYER_AD_FREE));
        Assert.True(Find<Button>("btn_adfree").interactable);

        // Once purchases succeed, one click stops the banner, stores 1 and disables the button,
        // and a later play shows no interstitial.
        GoogleIAB.purchasesSucceed = true;
        Assert.Contains("AdMob: banner stopped", Run("click btn_adfree"));
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.PLAYER_AD_FREE));
        Assert.False(Find<Button>("btn_adfree").interactable);
        Assert.DoesNotContain("interstitial", Run("click btn_play"));
    }

    [Fact]
    public void RestoreMarksAnOwnedPurchaseAdFree()
    {
        Host.Start("main_scene");
        StoreScript store = Find<StoreScript>("MainController");
        // There are no recorded purchases yet, so the restore leaves the pref at 0.
        store.RestoreProduct();
        Assert.Equal(0, PlayerPrefs.GetInt(Constants.PLAYER_AD_FREE));

        // A purchase with the ad-free product id makes the restore set both the pref and
        // ApplicationCommon.ad_free to 1.
        GoogleIAB.purchases.Add(new GooglePurchase { productId = AdNetworkID_Android.AD_FREE_INAPP_ID });
        store.RestoreProduct();
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.PLAYER_AD_FREE));
        Assert.Equal(1, ApplicationCommon.ad_free);
    }

    [Fact]
    public void RateUsPopupOpensTheMarketOnlyOnConfirm()
    {
        Host.Start("main_scene");
        Run("click btn_rate");
        // The popup's visibility is read from localScale.x, where 1 is shown and 0 is hidden.
        Assert.Equal(1, Find("rateus_confirmation_popup").localScale.x);
        Assert.Contains("OpenURL market://details?id=" + AdNetworkID_Android.PACKAGE_NAME, Run("click btn_rate_confirm"));
        Assert.Equal(0, Find("rateus_confirmation_popup").localScale.x);

        Assert.DoesNotContain("OpenURL", Run("click btn_rate", "click btn_rate_cancel"));
        Assert.Equal(0, Find("rateus_confirmation_popup").localScale.x);
    }

    [Fact]
    public void BackKeyClosesThePopupThenQuits()
    {
        Host.Start("main_scene");
        Run("click btn_rate");
        // The first Escape only closes the open popup, with a click sound; the second Escape
        // quits.
        Assert.Contains("play ClickSounds", Run("key Escape"));
        Assert.Equal(0, Find("rateus_confirmation_popup").localScale.x);
        Assert.False(Engine.quit);
        Assert.Contains("Application.Quit", Run("key Escape"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SoundOffPlaysNothing()
    {
        PlayerPrefs.SetInt(Constants.PLAYER_PREF_SOUND, 0);
        Host.Start("main_scene");
        // The trailing space makes the check match sound entries such as "play ClickSounds".
        Assert.DoesNotContain("play ", Run("click btn_rate", "click btn_play", "click btn_dress"));
    }

    [Fact]
    public void SoundManagerLeavesTheEventsWhenDisabledAndDestroyed()
    {
        Host.Start("main_scene");
        GameObject sound = GameObject.Find("SoundController");
        sound.SetActive(false);
        sound.SetActive(true);
        Object.Destroy(sound);
        // The private static event field is read by reflection. A null value means that no handler
        // is left after the disable, enable and destroy steps.
        FieldInfo click = typeof(EventBroadcaster).GetField("TouchDown_Click_Event", BindingFlags.Static | BindingFlags.NonPublic);
        Assert.Null(click.GetValue(null));
    }

    [Fact]
    public void InternetIsConnectedByCarrierOrLan()
    {
        Host.Start("main_scene");
        StoreScript store = Find<StoreScript>("MainController");
        // Carrier data and LAN both count as connected; NotReachable does not.
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        Assert.True(store.isInternetConnected());
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Assert.True(store.isInternetConnected());
        Application.internetReachability = NetworkReachability.NotReachable;
        Assert.False(store.isInternetConnected());
    }
}

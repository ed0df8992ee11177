//Stand-ins for the ad services (AdMob, AdNetwork, HeyZap): each call is only logged.
using UnityEngine;

public static class AdMob
{
    public static void StartAdMob()
    {
        Debug.Log("AdMob: banner started");
    }
    public static void StopAdMob()
    {
        Debug.Log("AdMob: banner stopped");
    }
    public static void SetLayoutPosition(int gravity)
    {
        Debug.Log("AdMob: banner position " + gravity);
    }
    public static void showInterstitial()
    {
        Debug.Log("AdMob: interstitial shown");
    }
}

public static class AdNetwork
{
    public static void loadAdNetwork()
    {
        Debug.Log("AdNetwork: loaded");
    }
}

public static class HZInterstitialAd
{
    public static void show(string tag)
    {
        Debug.Log("HZInterstitialAd: interstitial shown " + tag);
    }
}

//Android's layout gravity values
public static class Gravity
{
    public const int TOP = 48;
    public const int CENTER_HORIZONTAL = 1;
}

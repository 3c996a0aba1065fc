// Stand-ins for the ad services (AdMob, Gravity, HZInterstitialAd), not rebuilt: they keep in the
// host's log and print what was asked.
using UnityEngine;

public static class AdMob {
    public static void LoadBanner(string adUnitId) { Debug.Log("AdMob: banner loaded '" + adUnitId + "'"); }
    public static void StartAdMob() { Debug.Log("AdMob: banner shown"); }
    public static void StopAdMob() { Debug.Log("AdMob: banner stopped"); }
    public static void SetLayoutPosition(int gravity) { Debug.Log("AdMob: banner at gravity " + gravity); }
}

// Android's values
public static class Gravity {
    public const int TOP = 48;
    public const int CENTER_HORIZONTAL = 1;
}

public static class HZInterstitialAd {
    public static void show(string tag) { Debug.Log("HZInterstitialAd: shown '" + tag + "'"); }
}

/*
 * Shows the default interstitial ad unless ads were removed.
 */
using UnityEngine;

public class AdsController : MonoBehaviour {

    public void ShowInterstitialAd() {
        if (!MainGame.Instance.isRemovedAds)
            HZInterstitialAd.show("default");
    }
}

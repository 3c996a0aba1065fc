/*
 * Shows main-screen ads and handles the purchase that removes them. Start first subscribes to the
 * store's purchase event, then shows an interstitial and a top banner unless ads are already
 * removed. The ad-free button is wired to buy the product only in that case and is disabled
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MainScreenAds : MonoBehaviour
{
    public GameObject btnAdFreeGO;
    private Button btnAdFree;

    StoreScript storeScript;

    public MainScreenAds()
    {
    }

    // Use this for initialization
    void Start()
    {
        btnAdFree = btnAdFreeGO.GetComponent<Button>();
        // storeScript is assigned here, so this call must come before ShowAppLoadAd, whose button
        // listener uses it.
        WireStoreHandler();
        ShowAppLoadAd();
    }

    // Update is called once per frame
    void Update()
    {

    }

    #region Ads Configuration
    void ShowAppLoadAd()
    {
        if (!MainGame.Instance.isRemovedAds)
        {
            //Load Medium Size Banner Ad on start
            AdNetwork.loadAdNetwork();

            //Load Full-Screen Ad On Start
            HZInterstitialAd.show("default");

            //Show Medium Size Banner Ad On Start
            AdMob.StartAdMob();
            AdMob.SetLayoutPosition(Gravity.TOP | Gravity.CENTER_HORIZONTAL);
            btnAdFree.onClick.AddListener(() =>
            {
                storeScript.PurchaseProduct(AdNetworkID_Android.AD_FREE_INAPP_ID);
            });
        }
        else
        {
            btnAdFree.interactable = false;
        }

    }

    void WireStoreHandler()
    {
        storeScript = this.GetComponent<StoreScript>();
        // Any successful purchase disables the button. Only the ad-free product saves the flag,
        // updates MainGame and stops the banner.
        storeScript.SuccessfullPurchase_Event += (obj) =>
        {
            btnAdFree.interactable = false;
            if(obj == AdNetworkID_Android.AD_FREE_INAPP_ID)
            {
                PlayerPrefs.SetInt(Constants.PLAYER_PREF_STORE_REMOVE_ADS, 1);
                MainGame.Instance.isRemovedAds = true;
                // Save writes the flag to disk at once instead of waiting for the app to quit.
                PlayerPrefs.Save();
                AdMob.StopAdMob();
                btnAdFree.interactable = false;
            }
            
        };
    }
    #endregion

}

public static class AdNetwork {

    // Loads the banner that MainScreenAds shows
    public static void loadAdNetwork() {
        AdMob.LoadBanner(AdNetworkID_Android.BANNER_ID);
    }
}

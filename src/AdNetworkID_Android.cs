public static class AdNetworkID_Android {
    // The publisher's billing public key is not in these files: left empty
    public static string INAPP_ID = string.Empty;
    // The one product that StoreScript's table knows
    public static string AD_FREE_INAPP_ID = "unlock_all";
    // Placeholder: the banner's ad unit id is not in these files
    public static string BANNER_ID = string.Empty;
}

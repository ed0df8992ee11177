public class AdNetworkID_Android
{
    public const string PACKAGE_NAME = "com.example.dressup";
    //the one product that StoreScript knows
    public const string AD_FREE_INAPP_ID = "unlock_all";
    //the store licence key: none is made here
    public const string INAPP_ID = "";
}

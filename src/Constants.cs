/// <summary>
/// Three string constants that keep each stored setting's key in one place.
/// </summary>
public class Constants
{
    //the PlayerPrefs keys
    public const string PLAYER_AD_FREE = "ad_free";
    public const string PLAYER_PREF_SOUND = "sound";
    public const string PLAYER_AD_SS_INDEX = "ss_index";
}

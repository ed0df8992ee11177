public class ApplicationCommon
{
    //the game values shared by the scenes
    public static int ad_free;
    public static int sound_status;
    public static int ss_count;
    public static MAKEUP_ITEMS SelectedMakeupItem;
}

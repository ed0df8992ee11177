/// <summary>
/// Seven item kinds numbered 0 to 6, matching Host's items array by position.
/// </summary>
public enum MAKEUP_ITEMS
{
    DRESS,
    BAG,
    HAIR,
    SHOES,
    NECKLACE,
    BRACELETE,
    CROWN
}

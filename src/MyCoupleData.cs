/// <summary>
/// The main player's couple, from the attributes.
/// </summary>
public class MyCoupleData
{
    // Null while the main player has no lover.
    public CoupleData GetCoupleData()
    {
        PlayerAttrData attr = GamePlayer.MainPlayer.PlayerAttr.AttrData;
        return attr.LoverId == 0 ? null : new CoupleData(attr.RoleId, attr.LoverId);
    }
}

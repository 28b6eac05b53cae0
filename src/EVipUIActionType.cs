/// <summary>
/// The page the VIP panel opens on.
/// </summary>
public enum EVipUIActionType
{
    Recharge,
    VipFairy,
}

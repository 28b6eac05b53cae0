/// <summary>
/// Kind of an inbox message: None and Notification have no action button.
/// </summary>
public enum EMsgBoxItemMsgType
{
    None,
    Notification,
    Ads,
    Record,
}

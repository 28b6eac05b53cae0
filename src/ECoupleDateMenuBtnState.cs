/// <summary>
/// The date event's menu entry: hidden (None, Closed), opening soon, or open.
/// </summary>
public enum ECoupleDateMenuBtnState
{
    None,
    OpenSoon,
    Opening,
    Closed,
}

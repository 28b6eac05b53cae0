/// <summary>
/// Icon of an inbox message; the names are SystemTips keys of the type text.
/// </summary>
public enum EMsgBoxItemIconType
{
    None,
    Default,
    DanceGroup,
    Mall,
    Friend,
    Qinglv,
    RedEvlelope,
    Level,
}

/// <summary>
/// Where the operate panel of another player was opened from.
/// </summary>
public enum EOperateFromType
{
    None,
    Friend,
}

/// <summary>
/// Item record shown in item lists and tips boxes; the issues that show items add its fields.
/// </summary>
public class CommonItemInfo
{
    public int ItemId;
    public int Count;
    public int LeftTime;
}

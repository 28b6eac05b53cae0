using StaticData;

/// <summary>
/// An item in the bag: its static data and the seconds it has left (negative: it never expires).
/// </summary>
public class BasicItem
{
    public int m_nLeftLiveTime;
    public ItemStaticData ItemInfo;
}

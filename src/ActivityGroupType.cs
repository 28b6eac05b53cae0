/// <summary>
/// The tab groups of the activity centre.
/// </summary>
public enum ActivityGroupType
{
    News,
    MallRecommend,
    Limit,
}

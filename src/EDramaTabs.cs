/// <summary>
/// Tabs of the story window; each tab toggle is named after its value.
/// </summary>
public enum EDramaTabs
{
    None,
    DramaMap,
    DramaReward,
    DramaRank,
}

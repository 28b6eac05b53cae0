/// <summary>
/// Names two loop modes, None and Pingpong; None is the default value.
/// </summary>
public enum LoopType
{
    None,
    Pingpong,
}

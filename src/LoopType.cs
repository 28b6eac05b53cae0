public enum LoopType
{
    Pingpong,
}

public enum LoopType
{
    None,
}

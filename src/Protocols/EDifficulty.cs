namespace Protocols
{
    /// <summary>
    /// A value is also its number of difficulty stars.
    /// </summary>
    public enum EDifficulty
    {
        Easy = 1,
        Normal = 2,
        Hard = 3,
    }
}

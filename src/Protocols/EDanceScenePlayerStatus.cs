namespace Protocols
{
    /// <summary>
    /// A wait-room player's part: only a Dancer may join a team.
    /// </summary>
    public enum EDanceScenePlayerStatus
    {
        None,
        Dancer,
    }
}

namespace Protocols
{
    /// <summary>
    /// State of a draw entry's current turn.
    /// </summary>
    public enum EIndianaState
    {
        NotCompleted,
    }
}

namespace Protocols
{
    /// <summary>
    /// The player's state in the date event as the server tells it.
    /// </summary>
    public enum EDateStatus
    {
        DateStatusNone,
        DateStatusBeInvited,
    }
}

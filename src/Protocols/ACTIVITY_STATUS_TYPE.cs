namespace Protocols
{
    /// <summary>
    /// Zero is CLOSED, so an activity whose state is unset reads as closed.
    /// </summary>
    public enum ACTIVITY_STATUS_TYPE
    {
        CLOSED,
        UNOPENED,
        OPENING,
    }
}

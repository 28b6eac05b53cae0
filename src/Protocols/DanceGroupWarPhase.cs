namespace Protocols
{
    /// <summary>
    /// Phases of the guild battle, in their order.
    /// </summary>
    public enum DanceGroupWarPhase
    {
        Enroll,
        Prepare,
        PrepareFinished,
        Start,
        Closed,
    }
}

namespace Protocols
{
    /// <summary>
    /// Dance modes, from 1; each name is the SystemTips key DanceMode_name.
    /// </summary>
    public enum EDanceMode
    {
        None,
        Audition,
        Bubble,
        KTV,
    }
}

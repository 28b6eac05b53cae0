namespace Protocols
{
    /// <summary>
    /// A member's post in the dance group.
    /// </summary>
    public enum EDGJob
    {
        None,
    }
}

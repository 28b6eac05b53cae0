namespace ClientDataModel
{
    /// <summary>
    /// Whether the player is on a date (Dating) or has yet to start one (Init).
    /// </summary>
    public enum ELoveDateStatus
    {
        Init,
        Dating,
    }
}

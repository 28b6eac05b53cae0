namespace Protocols
{
    /// <summary>
    /// Guild boss results; a name other than ERR_SUCCESS is the SystemTips key of its tip.
    /// </summary>
    public enum EGuildBossErrorCode
    {
        ERR_SUCCESS,
    }
}

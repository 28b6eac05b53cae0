namespace Protocols.Error
{
    /// <summary>
    /// Result codes that the server sends; each name is also a SystemTips key.
    /// </summary>
    public enum ErrorID
    {
        Success = 0,
        DramaStage_BuyThew_Exceed_Max_Times,
        CoupleDateLevelNotEnough,
        Login_PasswordWrong,
        Login_RoleNameUsed,
        LuckTreasure_CodeNotEnough,
    }
}

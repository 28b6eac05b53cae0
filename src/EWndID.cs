/// <summary>
/// Windows that UIManager shows; UIManager holds the window class of each.
/// </summary>
public enum EWndID
{
    UI_SelectServer,
    UI_Login,
    UI_CreateRole,
    UI_World,
    UI_Achievement,
    UI_ActivityCenter,
    UI_Auction,
    UI_AuditionMode,
    UI_BubbleMode,
    UI_Drama,
    UI_DramaQuest,
    UI_GameSetting,
    UI_GuildLobby,
    UI_KTVMode,
    UI_MonthCard,
    UI_NoviceTeach,
    UI_Recharge,
    UI_StarDance,
    UI_Summarize,
    UI_WaitRoom,
    UI_Build,
    UI_ExhibitionHall,
    UI_CoupleDate,
    UI_GuildBoss,
    UI_LuckTreasure,
    UI_GuildBattle,
}

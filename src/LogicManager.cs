using System.Collections.Generic;

/// <summary>
/// Owns every LogicModule of the program, by its singleton, and attaches their handlers.
/// </summary>
public class LogicManager
{
    static LogicManager s_LogicManager = null;

    public static LogicManager logicmanager
    {
        get
        {
            if (s_LogicManager == null)
            {
                s_LogicManager = new LogicManager();
                s_LogicManager.ReAwake();
            }
            return s_LogicManager;
        }
    }

    // Every LogicModule of the program; each one that joins the build is added here.
    readonly List<LogicModule> m_Modules = new List<LogicModule>
    {
        ActivityLogic.Instance,
        DramaLogic.Instance,
        DramaQuestLogic.Instance,
        AchievementLogic.Instance,
        QuestLogic.Instance,
        WaitRoomLogic.waitRoomlogic,
        LoginLogic.loginLogic,
        BuffLogic.Instance,
        GuildBattleLogic.Instance,
        FriendLogic.Instance,
        WorldLogic.worldLogic,
        AuctionLogic.Instance,
        PlayerSettingsLogic.Instance,
        VipLogic.Instance,
        ItemBagLogic.Instance,
        GuildBossLogic.Instance,
        MallLogic.Instance,
        ChatLogic.Instance,
    };

    public void OnPlayerLogout()
    {
        foreach (LogicModule module in m_Modules)
            module.ClearLogicData();
    }

    /// <summary>
    /// Attaches the handlers of every module afresh.
    /// </summary>
    public void ReAwake()
    {
        NetMsgDispatcher.ClearLogicMsgProcessers();
        foreach (LogicModule module in m_Modules)
            module.RegistLogicMsg();
    }
}

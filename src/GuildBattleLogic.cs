/*
 * Tracks the dance group war for the client. RegistLogicMsg attaches two handlers that store state
 * and five that only pass their reply on as an L2U event with the typed body. The phase notice
 * sets State and IsEnroll, and the main-view reply sets MainUI and the challenge counts. Each of
 * these then raises a payload-free event, so the UI reads the properties. ClearLogicData resets to
 * the enroll phase with zero counts and an empty main view.
 */
using Protocols;

/// <summary>
/// 军团战: the war phase and whether the player's guild enrolled, from the phase notice; the main
/// view (the player's challenges left and total among it); the war's replies are passed on to the UI
/// as events.
/// </summary>
public class GuildBattleLogic : LogicModule
{
    private static GuildBattleLogic s_Instance = null;
    public static GuildBattleLogic Instance
    {
        get
        {
            return s_Instance ?? (s_Instance = new GuildBattleLogic());
        }
    }

    public DanceGroupWarPhase State { get; private set; }
    public bool IsEnroll { get; private set; }
    public int LeftChallengeTimes { get; private set; }
    public int TotalChallengeTimes { get; private set; }
    /// <summary>
    /// Starts as an empty reply so the UI can read it before any main-view reply arrives.
    /// </summary>
    public DanceGroupWarOpenMainUIRsp MainUI { get; private set; } = new DanceGroupWarOpenMainUIRsp();

    public override void RegistLogicMsg()
    {
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_DANCEGROUP_WarPhaseNtf, OnWarPhaseNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_DANCEGROUP_WarOpenMainUIRsp, OnWarOpenMainUIRsp);
        PassOn<DanceGroupWarOpenEnrollUIRsp>(ProtoID.CMD_DANCEGROUP_WarOpenEnrollUIRsp, "L2U_GuildBattle_WarOpenEnrollUIRsp");
        PassOn<DanceGroupWarPrepareUIStateNtf>(ProtoID.CMD_DANCEGROUP_WarPrepareUIStateNtf, "L2U_GuildBattle_WarPrepareUIStateNtf");
        PassOn<DanceGroupWarParticipateMemberListStateNtf>(ProtoID.CMD_DANCEGROUP_WarParticipateMemberListStateNtf, "L2U_GuildBattle_WarParticipateMemberListStateNtf");
        PassOn<DanceGroupWarOpenRewardUIRsp>(ProtoID.CMD_DANCEGROUP_WarOpenRewardUIRsp, "L2U_GuildBattle_DanceGroupWarOpenRewardUIRsp");
        PassOn<DanceGroupWarSettingRsp>(ProtoID.CMD_DANCEGROUP_WarSettingRsp, "L2U_GuildBattle_WarSettingRsp");
    }

    public override void ClearLogicData()
    {
        State = DanceGroupWarPhase.Enroll;
        IsEnroll = false;
        LeftChallengeTimes = TotalChallengeTimes = 0;
        MainUI = new DanceGroupWarOpenMainUIRsp();
    }

    /// <summary>
    /// Entering sets the player's location and opens the battle view.
    /// </summary>
    public void EnterGBScene(object param)
    {
        GlobalDefine.s_CurPlayerLocation = EPlayerLocation.GBSCENE;
        UIManager.ShowUISync(EWndID.UI_GuildBattle);
    }

    private void OnWarPhaseNtf(Protocol protocol)
    {
        DanceGroupWarPhaseNtf ntf = (DanceGroupWarPhaseNtf)protocol.GetBody();
        State = ntf.phase;
        IsEnroll = ntf.isEnroll;
        EventManager.BroadcastL2UEvent("L2U_GuildBattle_WarPhaseNtf");
    }

    private void OnWarOpenMainUIRsp(Protocol protocol)
    {
        MainUI = (DanceGroupWarOpenMainUIRsp)protocol.GetBody();
        TotalChallengeTimes = MainUI.totalChallengeTimes;
        // The count left is derived, not sent: a total of 5 with 2 used gives 3 left.
        LeftChallengeTimes = MainUI.totalChallengeTimes - MainUI.usedChallengeTimes;
        EventManager.BroadcastL2UEvent("L2U_GuildBattle_WarOpenMainUIRsp");
    }

    private void PassOn<T>(ProtoID id, string eventName) where T : ProtoBody
    {
        // The lambda captures eventName and T for each PassOn call, so every reply id gets its own
        // event name and body type.
        AttachLogicMsgProcesser((ushort)id, protocol => EventManager.BroadcastL2UEvent(eventName, (T)protocol.GetBody()));
    }
}

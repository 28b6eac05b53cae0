using Protocols;

/// <summary>
/// 军团战: the war phase and whether the player's guild enrolled, from the phase notice; the war's
/// replies are passed on to the UI as events.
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
    public int LeftChallengeTimes { get; set; }
    public int TotalChallengeTimes { get; set; }

    public override void RegistLogicMsg()
    {
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_DANCEGROUP_WarPhaseNtf, OnWarPhaseNtf);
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
    }

    /// <summary>
    /// The battle scene's UI is not written; entering sets the player's location.
    /// </summary>
    public void EnterGBScene(object param)
    {
        GlobalDefine.s_CurPlayerLocation = EPlayerLocation.GBSCENE;
    }

    private void OnWarPhaseNtf(Protocol protocol)
    {
        DanceGroupWarPhaseNtf ntf = (DanceGroupWarPhaseNtf)protocol.GetBody();
        State = ntf.phase;
        IsEnroll = ntf.isEnroll;
        EventManager.BroadcastL2UEvent("L2U_GuildBattle_WarPhaseNtf");
    }

    private void PassOn<T>(ProtoID id, string eventName) where T : ProtoBody
    {
        AttachLogicMsgProcesser((ushort)id, protocol => EventManager.BroadcastL2UEvent(eventName, (T)protocol.GetBody()));
    }
}

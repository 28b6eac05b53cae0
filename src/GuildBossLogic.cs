/*
 * Holds the client's guild boss state between server messages. RegistLogicMsg attaches one handler
 * per reply or notice. Most handlers only rebroadcast the typed body as an L2U_GuildBoss event.
 * The phase, boss, stage-UI, fight and report messages also update the properties here. Static
 * tables (select, scout, fight, stage and exchange confs) are read through StaticDataVisitor on
 * every call, with nothing cached. ClearLogicData resets the stored state, including the reports
 * kept per stage.
 */
using System.Collections.Generic;
using System.Linq;
using Protocols;
using StaticData;

/// <summary>
/// Guild boss state: the phase, the boss picked, the player's fights and the reports of each stage.
/// It keeps what the guild boss replies and notices carry, then raises their L2U_GuildBoss events.
/// </summary>
public class GuildBossLogic : LogicModule
{
    private static GuildBossLogic s_Instance = null;
    public static GuildBossLogic Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new GuildBossLogic();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Reports per stage id. Report notices are the only thing that fills them and ClearLogicData
    /// the only thing that empties them; a stage's list is created on first lookup.
    /// </summary>
    private readonly Dictionary<int, List<BossReport>> m_Reports = new Dictionary<int, List<BossReport>>();

    /// <summary>
    /// Starts as an empty notice so State can be read before the first phase notice.
    /// </summary>
    public GuildBossPhaseNtf GuildBossPhaseNtf { get; private set; } = new GuildBossPhaseNtf();
    /// <summary>
    /// Reads through GuildBossPhaseNtf, so it always follows the last phase notice.
    /// </summary>
    public GuildBossPhase State { get { return GuildBossPhaseNtf.Phase; } }
    public GuildBossBossRewardConf BossConf { get; private set; }
    // No message carries the boss's look, so no model is shown for it.
    public PlayerAttrData BossAttrData { get; private set; }
    /// <summary>
    /// These four counts come from the stage-UI reply; between such replies only
    /// AlreayUseFightTimes changes here.
    /// </summary>
    public int FeeFightTimes { get; private set; }
    public int AlreayBuyFightTimes { get; private set; }
    public int VipFairyTimes { get; private set; }
    public int AlreayUseFightTimes { get; private set; }

    public Dictionary<int, GuildBossFragmentExchangedConf> FragmentExchangedConfDic
    {
        // A new dictionary is built on every get, and ToDictionary throws if two confs share an
        // Id.
        get { return StaticDataVisitor.Instance.GetDataEnumerator<GuildBossFragmentExchangedConf>().ToDictionary(conf => conf.Id); }
    }

    public GuildBossSelectPhaseConf GetGuildBossSelectPhaseConf()
    {
        // Only the first table entry is used, giving the default value when the table is empty;
        // the fight phase conf below works the same way.
        return StaticDataVisitor.Instance.GetDataEnumerator<GuildBossSelectPhaseConf>().FirstOrDefault();
    }

    public GuildBossScountPhaseConf GetScoutPhaseConf(int scoutType)
    {
        return StaticDataVisitor.Instance.GetDataById<GuildBossScountPhaseConf>(scoutType);
    }

    public GuildBossFightPhaseConf GetBossFightPhaseConf()
    {
        return StaticDataVisitor.Instance.GetDataEnumerator<GuildBossFightPhaseConf>().FirstOrDefault();
    }

    public GuildBossStageConf GetBossStageConfByStageId(int stageId)
    {
        return StaticDataVisitor.Instance.GetDataById<GuildBossStageConf>(stageId);
    }

    /// <summary>
    /// Never returns null. A missing stage gets an empty list stored under its id, and callers
    /// receive that live list, so later report notices show up in it.
    /// </summary>
    public List<BossReport> GetReportsByStageId(int stageId)
    {
        List<BossReport> reports;
        if (!m_Reports.TryGetValue(stageId, out reports))
        {
            reports = new List<BossReport>();
            m_Reports.Add(stageId, reports);
        }
        return reports;
    }

    public override void RegistLogicMsg()
    {
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_GUILDBOSS_PHASE_NTF, OnPhaseNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_GUILDBOSS_SELECT_BOSS_OPEN_UI_RSP, OnSelectBossOpenUiRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_GUILDBOSS_SELECT_BOSS_RSP, OnSelectBossRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_GUILDBOSS_PREPARE_OPEN_UI_RSP, OnPrepareOpenUiRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_GUILDBOSS_PLAYER_SCOUNT_RSP, OnPlayerScountRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_GUILDBOSS_PLAYER_OPEN_BOSS_STAGE_UI_RSP, OnOpenBossStageUiRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_GUILDBOSS_PLAYER_FIGHT_RSP, OnPlayerFightRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_GUILDBOSS_PLAYER_OPEN_STAGE_REWARD_RSP, OnPlayerOpenStageRewardRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_GUILDBOSS_PLAYER_UP_GRADE_RSP, OnPlayerUpGradeRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_GUILDBOSS_PLAYER_CHANGE_MOD_RSP, OnPlayerChangeModRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_GUILDBOSS_REPORT_NTF, OnReportNtf);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_GUILDBOSS_OPEN_REPORT_UI_RSP, OnOpenReportUiRsp);
        AttachLogicMsgProcesser((ushort)ProtoID.CMD_GUILDBOSS_PLAYE_EXCHANGE_RSP, OnPlayeExchangeRsp);
    }

    public override void ClearLogicData()
    {
        GuildBossPhaseNtf = new GuildBossPhaseNtf();
        BossConf = null;
        // Counts go back to zero and BossConf to null; a later stage-UI reply fills them again.
        FeeFightTimes = AlreayBuyFightTimes = VipFairyTimes = AlreayUseFightTimes = 0;
        m_Reports.Clear();
    }

    private void SetBoss(BossInfo boss)
    {
        // Called for every reply that carries a boss, so BossConf follows the latest boss id.
        BossConf = StaticDataVisitor.Instance.GetDataById<GuildBossBossRewardConf>(boss.BossId);
    }

    private void OnPhaseNtf(Protocol protocol)
    {
        GuildBossPhaseNtf = (GuildBossPhaseNtf)protocol.GetBody();
        EventManager.BroadcastL2UEvent("L2U_GuildBoss_PhaseNtf", GuildBossPhaseNtf);
    }

    private void OnSelectBossOpenUiRsp(Protocol protocol)
    {
        GuildBossSelectBossOpenUiRsp rsp = (GuildBossSelectBossOpenUiRsp)protocol.GetBody();
        // Set before the broadcast so listeners already see the new BossConf.
        SetBoss(rsp.Boss);
        EventManager.BroadcastL2UEvent("L2U_GuildBoss_SelectBossOpenUiRsp", rsp);
    }

    private void OnSelectBossRsp(Protocol protocol)
    {
        GuildBossSelectBossRsp rsp = (GuildBossSelectBossRsp)protocol.GetBody();
        SetBoss(rsp.Boss);
        // Unlike the open-UI reply, only the boss info goes with this event.
        EventManager.BroadcastL2UEvent("L2U_GuildBoss_SelectBossRsp", rsp.Boss);
    }

    private void OnPrepareOpenUiRsp(Protocol protocol)
    {
        EventManager.BroadcastL2UEvent("L2U_GuildBoss_PrepareOpenUiRsp", (GuildBossPrepareOpenUiRsp)protocol.GetBody());
    }

    private void OnPlayerScountRsp(Protocol protocol)
    {
        // Only the Info part of the reply is passed on.
        EventManager.BroadcastL2UEvent("L2U_GuildBoss_PlayerScountRsp", ((GuildBossPlayerScountRsp)protocol.GetBody()).Info);
    }

    private void OnOpenBossStageUiRsp(Protocol protocol)
    {
        GuildBossPlayerOpenBossStageUiRsp rsp = (GuildBossPlayerOpenBossStageUiRsp)protocol.GetBody();
        // Nothing is broadcast here; GuildBossControl attaches its own processor to this reply id
        // for display.
        SetBoss(rsp.Boss);
        FeeFightTimes = rsp.FeeFightTimes;
        AlreayBuyFightTimes = rsp.AlreayBuyFightTimes;
        VipFairyTimes = rsp.VipFairyTimes;
        AlreayUseFightTimes = rsp.AlreayUseFightTimes;
    }

    private void OnPlayerFightRsp(Protocol protocol)
    {
        // Counts locally without reading the reply body: with 2 used, one fight reply makes 3
        // until the next stage-UI reply overwrites the count.
        AlreayUseFightTimes++;
    }

    private void OnPlayerOpenStageRewardRsp(Protocol protocol)
    {
        EventManager.BroadcastL2UEvent("L2U_GuildBoss_PlayerOpenStageRewardRsp", (GuildBossPlayerOpenStageRewardRsp)protocol.GetBody());
    }

    private void OnPlayerUpGradeRsp(Protocol protocol)
    {
        EventManager.BroadcastL2UEvent("L2U_GuildBoss_PlayerUpGradeRsp");
    }

    private void OnPlayerChangeModRsp(Protocol protocol)
    {
        EventManager.BroadcastL2UEvent("L2U_GuildBoss_PlayerChangeModRsp", (GuildBossPlayerChangeModRsp)protocol.GetBody());
    }

    private void OnReportNtf(Protocol protocol)
    {
        GuildBossReportNtf ntf = (GuildBossReportNtf)protocol.GetBody();
        // Appends, so reports build up per stage across notices; duplicates are not filtered.
        GetReportsByStageId(ntf.StageIndex).AddRange(ntf.report);
        EventManager.BroadcastL2UEvent("L2U_GuildBoss_ReportNtf", ntf);
    }

    private void OnOpenReportUiRsp(Protocol protocol)
    {
        EventManager.BroadcastL2UEvent("L2U_GuildBoss_PlayerOpenReportUiRsp", (GuildBossOpenReportUiRsp)protocol.GetBody());
    }

    private void OnPlayeExchangeRsp(Protocol protocol)
    {
        EventManager.BroadcastL2UEvent("L2U_GuildBossPlayeExchangeRsp", (GuildBossPlayeExchangeRsp)protocol.GetBody());
    }
}

/*
 * Drives the guild boss stage window. ReadyToShow starts a network wait and requests the stage UI.
 * The reply stores the fought stage and its remaining blood, then fills the fight and report
 * views. Child views registered in Awake can call back through the public getters, which measure
 * every stage against the fought one. Both reply processors are attached in OnDoEnable and
 * detached in OnDoDisable, so replies are handled only while the window is enabled.
 */
using System;
using Protocols;
using UnityEngine;

/// <summary>
/// The guild boss stage window: it asks for the stage being fought and shows it with its reports.
/// Stages before the fought one are killed, the ones after it untouched. It also shows the fragment
/// exchange (OnClickExchangeBtn).
/// </summary>
public class GuildBossControl : UIWindow
{
    [SerializeField]
    private GBossFightView m_FightView;

    [SerializeField]
    private GBossReportView m_ReportView;

    [SerializeField]
    private GBossFragmentExchangeInfo m_FragmentExchangeInfo;

    [SerializeField]
    private SystemIntro m_SystemIntro;

    private int m_FightingStageId;
    private int m_LeftBloodPer;

    private void Awake()
    {
        // The views get their parent here, so their calls back into this window have a target.
        m_FightView.RegisterParent(this);
        m_ReportView.RegisterParent(this);
    }

    protected override void OnDoEnable()
    {
        AttachUIMsgProcessor((ushort)ProtoID.CMD_GUILDBOSS_PLAYER_OPEN_BOSS_STAGE_UI_RSP, OnOpenBossStageUiRsp);
        AttachUIMsgProcessor((ushort)ProtoID.CMD_GUILDBOSS_PLAYER_OPEN_REWARD_UI_RSP, OnOpenRewardUiRsp);
    }

    protected override void OnDoDisable()
    {
        DetachUIMsgProcessor((ushort)ProtoID.CMD_GUILDBOSS_PLAYER_OPEN_BOSS_STAGE_UI_RSP);
        DetachUIMsgProcessor((ushort)ProtoID.CMD_GUILDBOSS_PLAYER_OPEN_REWARD_UI_RSP);
    }

    protected override void ReadyToShow(object uiData)
    {
        // The wait is keyed on the same reply id that OnOpenBossStageUiRsp handles.
        CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_GUILDBOSS_PLAYER_OPEN_BOSS_STAGE_UI_RSP);
        ClientNet.SendMessage(new GuildBossPlayerOpenBossStageUiReq { RoleId = GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId });
    }

    private void OnOpenBossStageUiRsp(Protocol protocol)
    {
        GuildBossPlayerOpenBossStageUiRsp rsp = (GuildBossPlayerOpenBossStageUiRsp)protocol.GetBody();
        // These are stored before ShowView, so GetLeftBloodPerByStageId and GetFightingStageId
        // already answer for this reply while the views fill.
        m_FightingStageId = rsp.StageId;
        m_LeftBloodPer = rsp.LeftBloodPer;
        m_FightView.ShowView(rsp);
        m_ReportView.ShowView();
    }

    public void OnClickExchangeBtn()
    {
        CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_GUILDBOSS_PLAYER_OPEN_REWARD_UI_RSP);
        ClientNet.SendMessage(new GuildBossPlayerOpenRewardUiReq { RoleId = GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId });
    }

    private void OnOpenRewardUiRsp(Protocol protocol)
    {
        m_FragmentExchangeInfo.ShowView((GuildBossPlayerOpenRewardUiRsp)protocol.GetBody());
    }

    /// <summary>
    /// hh:mm:ss left until endTime, 00:00:00 once past; hours are not capped at 24.
    /// </summary>
    public string GetLeftTime(DateTime endTime)
    {
        // Example: 26 h 5 min 3 s left gives 26:05:03; TotalHours is truncated by the cast, not
        // rounded.
        TimeSpan left = endTime - ServerTime.Instance.CurServerTime;
        if (left < TimeSpan.Zero)
        {
            left = TimeSpan.Zero;
        }
        return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)left.TotalHours, left.Minutes, left.Seconds);
    }

    public int GetLeftBloodPerByStageId(int stageId)
    {
        if (stageId == m_FightingStageId)
        {
            return m_LeftBloodPer;
        }
        // With stage 3 being fought at 40 left, stage 3 gives 40, stage 2 gives 0 and stage 5
        // gives 100.
        return stageId < m_FightingStageId ? 0 : 100;
    }

    public int GetFightingStageId()
    {
        return m_FightingStageId;
    }

    public void ShowSystemIntro(string str)
    {
        m_SystemIntro.ShowView(str);
    }
}

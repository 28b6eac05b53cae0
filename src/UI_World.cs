using System;
using Protocols;
using StaticData;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The world hub, shown after login: the main player's name and level, the role brief panel, a
/// button for each window that a player opens from the world, and the task menu's guide steps; the
/// couple-date and lucky-draw entries follow their activities, checked on each activity list and once a second.
/// </summary>
public class UI_World : UIWindow
{
    private Text m_RoleInfo;
    private AddFriendPanel m_AddFriendPanel;
    private CoupleDateMenuBtn m_CoupleDateBtn;
    private LuckTreasureBtn m_LuckTreasureBtn;
    private float m_CurTime;

    protected override void PrepareToShow(object uiData)
    {
        if (m_RoleInfo == null)
        {
            m_RoleInfo = CommonUI.CreateChild<Text>(transform, "RoleInfo");
            CommonUI.CreateChild<Button>(transform, "WaitRoom").onClick.AddListener(() => UIManager.ShowUISync(EWndID.UI_WaitRoom));
            CommonUI.CreateChild<Button>(transform, "Achievement").onClick.AddListener(() => UIManager.ShowUISync(EWndID.UI_Achievement));
            CommonUI.CreateChild<Button>(transform, "Drama").onClick.AddListener(() => UIManager.ShowUISync(EWndID.UI_Drama));
            CommonUI.CreateChild<Button>(transform, "ActivityCenter").onClick.AddListener(() => UIManager.ShowUISync(EWndID.UI_ActivityCenter));
            SecretZoneControl secretZone = CommonUI.CreateChild<SecretZoneControl>(transform, "SecretZonePanel");
            secretZone.gameObject.SetActive(false);
            CommonUI.CreateChild<Button>(transform, "SecretZone").onClick.AddListener(() => secretZone.gameObject.SetActive(true));
            CommonUI.CreateChild<Button>(transform, "MonthCard").onClick.AddListener(() => UIManager.ShowUISync(EWndID.UI_MonthCard));
            CommonUI.CreateChild<Button>(transform, "Build").onClick.AddListener(() => UIManager.ShowUISync(EWndID.UI_Build));
            CommonUI.CreateChild<Button>(transform, "ExhibitionHall").onClick.AddListener(() => UIManager.ShowUISync(EWndID.UI_ExhibitionHall));
            m_CoupleDateBtn = CommonUI.CreateChild<CoupleDateMenuBtn>(transform, "CoupleDate");
            m_CoupleDateBtn.gameObject.AddComponent<Button>().onClick.AddListener(() => UIManager.ShowUISync(EWndID.UI_CoupleDate));
            // Hidden until the activity is listed.
            m_CoupleDateBtn.State = ECoupleDateMenuBtnState.None;
            CommonUI.CreateChild<Button>(transform, "GameSetting").onClick.AddListener(() => UIManager.ShowUISync(EWndID.UI_GameSetting));
            // Stands in for the scene window that holds the in-scene settings.
            SceneSettingsView sceneSettings = CommonUI.CreateChild<SceneSettingsView>(transform, "SceneSettingsView");
            sceneSettings.gameObject.SetActive(false);
            CommonUI.CreateChild<Button>(transform, "SceneSettings").onClick.AddListener(sceneSettings.ShowView);
            GBossBox guildBoss = CommonUI.CreateChild<GBossBox>(transform, "GBossBox");
            guildBoss.gameObject.SetActive(false);
            CommonUI.CreateChild<Button>(transform, "GuildBoss").onClick.AddListener(guildBoss.ShowView);
            CommonUI.CreateChild<Button>(transform, "GuildBossStages").onClick.AddListener(() => UIManager.ShowUISync(EWndID.UI_GuildBoss));
            m_LuckTreasureBtn = CommonUI.CreateChild<LuckTreasureBtn>(transform, "LuckTreasure");
            m_LuckTreasureBtn.gameObject.AddComponent<Button>().onClick.AddListener(() => UIManager.ShowUISync(EWndID.UI_LuckTreasure, ActivityLogic.Instance.m_IndianaListNtf, EWndID.UI_World));
            m_AddFriendPanel = CommonUI.CreatePart<AddFriendPanel>(transform, "AddFriendPanel");
            m_AddFriendPanel.gameObject.SetActive(false);
            CommonUI.CreateChild<Button>(transform, "Friends").onClick.AddListener(() => m_AddFriendPanel.ShowVeiw(0));
            GBBox guildBattle = CommonUI.CreateChild<GBBox>(transform, "GBBox");
            guildBattle.gameObject.SetActive(false);
            CommonUI.CreateChild<Button>(transform, "GuildBattle").onClick.AddListener(guildBattle.ShowView);
        }
    }

    protected override void OnDoEnable()
    {
        EventManager.AddL2UEventListener("L2U_Activity_PlayerActivityListStateNtf", RefreshActivityEntries);
        for (EGuideStep step = EGuideStep.Quest_TaskTitle; step <= EGuideStep.Quest_CompleteTask; step++)
        {
            GuideData.Instance.RegisterResponse(step, ShowGuide);
        }
    }

    protected override void ReadyToShow(object uiData)
    {
        PlayerAttrData attr = GamePlayer.MainPlayer.PlayerAttr.AttrData;
        m_RoleInfo.text = attr.Name + " Lv." + attr.Level;
        CommonUI.Instance.MsgBoxBtn.ShowUI(UICanvas.transform);
        CommonUI.Instance.VipEntry.ShowUI(UICanvas.transform);
        CommonUI.Instance.RoleBriefInfoUI.ShowUI(transform, null, false);
        RefreshActivityEntries();
        for (EGuideStep step = EGuideStep.Quest_TaskTitle; step <= EGuideStep.Quest_CompleteTask; step++)
        {
            GuideData.Instance.Trigger(step);
        }
    }

    protected override void OnDoDisable()
    {
        EventManager.RemoveL2UEventListener("L2U_Activity_PlayerActivityListStateNtf", RefreshActivityEntries);
    }

    private void Update()
    {
        if (Time.time - m_CurTime > 1)
        {
            m_CurTime = Time.time;
            RefreshActivityEntries();
        }
    }

    /// <summary>
    /// The world stands in for the task menu: a quest's step points the guide at it, with the
    /// quest's text.
    /// </summary>
    private void ShowGuide()
    {
        RectTransform menu = (RectTransform)transform;
        CommonUI.Instance.CommonGuide.ShowUI(UICanvas.transform, new GuidePosData[] { new GuidePosData(menu.position, menu.rect) }, GuideData.Instance.CurrentProc.TaskDesc);
    }

    /// <summary>
    /// The couple-date entry: opening soon, open with the time left of the date event, hidden when
    /// closed or not listed; Opening is set again each time, so its pulse follows the invitation.
    /// The lucky-draw entry: the reward mark while prizes wait to be shown, and opening soon, open or
    /// closed (also when not listed).
    /// </summary>
    private void RefreshActivityEntries()
    {
        ActivityData data = ActivityLogic.Instance.GetActivityData();
        PlayerActivityStatus couple = data.GetActivityStatusByType(ACTIVITY_TYPE.CoupleDate);
        ECoupleDateMenuBtnState state = couple == null ? ECoupleDateMenuBtnState.None
            : couple.activityStatus == ACTIVITY_STATUS_TYPE.UNOPENED ? ECoupleDateMenuBtnState.OpenSoon
            : couple.activityStatus == ACTIVITY_STATUS_TYPE.OPENING ? ECoupleDateMenuBtnState.Opening
            : ECoupleDateMenuBtnState.Closed;
        if (state != m_CoupleDateBtn.State || state == ECoupleDateMenuBtnState.Opening)
        {
            m_CoupleDateBtn.State = state;
        }
        if (state == ECoupleDateMenuBtnState.Opening)
        {
            TimeSpan timeLeft = data.LoveDateData.dtActivityEndCountdown - ServerTime.Instance.CurServerTime;
            m_CoupleDateBtn.SetTimeText(Math.Max(0, (int)timeLeft.TotalSeconds));
        }

        PlayerActivityStatus indiana = data.GetActivityStatusByType(ACTIVITY_TYPE.Indiana);
        m_LuckTreasureBtn.HasRewardToGet(ActivityLogic.Instance.m_LuckTreasureRewardList.Count > 0);
        if (ActivityLogic.Instance.IsActivityClose(indiana))
        {
            m_LuckTreasureBtn.HasClosed();
        }
        else
        {
            m_LuckTreasureBtn.ReadyToStart(indiana.activityStatus == ACTIVITY_STATUS_TYPE.UNOPENED);
        }
    }
}

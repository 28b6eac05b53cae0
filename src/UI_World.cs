using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The world hub, shown after login: the main player's name and level, the role brief panel, a
/// button for each window that a player opens from the world, and the task menu's guide steps.
/// </summary>
public class UI_World : UIWindow
{
    private Text m_RoleInfo;
    private AddFriendPanel m_AddFriendPanel;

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
            CommonUI.CreateChild<Button>(transform, "CoupleDate").onClick.AddListener(() => UIManager.ShowUISync(EWndID.UI_CoupleDate));
            CommonUI.CreateChild<Button>(transform, "GameSetting").onClick.AddListener(() => UIManager.ShowUISync(EWndID.UI_GameSetting));
            // Stands in for the scene window that holds the in-scene settings.
            SceneSettingsView sceneSettings = CommonUI.CreateChild<SceneSettingsView>(transform, "SceneSettingsView");
            sceneSettings.gameObject.SetActive(false);
            CommonUI.CreateChild<Button>(transform, "SceneSettings").onClick.AddListener(sceneSettings.ShowView);
            GBossBox guildBoss = CommonUI.CreateChild<GBossBox>(transform, "GBossBox");
            guildBoss.gameObject.SetActive(false);
            CommonUI.CreateChild<Button>(transform, "GuildBoss").onClick.AddListener(guildBoss.ShowView);
            CommonUI.CreateChild<Button>(transform, "GuildBossStages").onClick.AddListener(() => UIManager.ShowUISync(EWndID.UI_GuildBoss));
            CommonUI.CreateChild<Button>(transform, "LuckTreasure").onClick.AddListener(() => UIManager.ShowUISync(EWndID.UI_LuckTreasure, ActivityLogic.Instance.m_IndianaListNtf, EWndID.UI_World));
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
        for (EGuideStep step = EGuideStep.Quest_TaskTitle; step <= EGuideStep.Quest_CompleteTask; step++)
        {
            GuideData.Instance.Trigger(step);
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
}

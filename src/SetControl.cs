/*
 * Runs the game settings window with three tabs chosen by toggles: setting switches, match
 * teaching and the offset correction view. PrepareToShow selects the first tab and refreshes the
 * switches, buttons and teaching entries, and OnClickTab keeps exactly one toggle locked on.
 * Setting events are listened to only while the window is enabled. Responses refresh the switch of
 * the matching type and notifications refresh them all. Two guide steps point at the teaching tab
 * and the audition button through a coroutine that waits one frame before placing the guide mask.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using StaticData;
using Protocols;

/// <summary>
/// 游戏设置控制
/// </summary>
public class SetControl : UIWindow
{
    /// <summary>
    /// 往列表中添加开关项
    /// </summary>
    [SerializeField]
    List<SettingsSwitchItem>    m_SwitchItemList;              // 游戏设置

    [SerializeField]
    GameObject                  m_PersonalCenterBtn;

    [SerializeField]
    GameObject                  m_GameBbsBtn;

    [SerializeField]
    GameObject                  m_FeedbackBtn;

    [SerializeField]
    List<Toggle>                m_Toggles;
    [SerializeField]
    RectTransform               m_Setting;
    [SerializeField]
    RectTransform               m_MatchTeach;
    [SerializeField]
    RectTransform               m_AuditionMatchBtn;                     // 试听按钮的位置
    [SerializeField]
    CorrectOffsetView           m_CorrectOffsetView;
    [SerializeField]
    List<GameObject>            m_TeachModeObjects;

    /// <summary>
    /// -1 means no tab is current, so the next tab selection is never skipped as a repeat.
    /// </summary>
    private int                 m_CurTab = -1;

    protected override void PrepareToShow(object uiData)
    {
        // The first tab is selected each time the window is prepared.
        m_Toggles[0].isOn = true;

        base.PrepareToShow(uiData);

        RefreshSwitches();
        RefreshMomoBtns();
        RefreshTeachModeObjects();
    }

    protected override void ReadyToShow(object uiData)
    {
        GuideData.Instance.Trigger(EGuideStep.MatchTeach_SelectTeachTab);
    }

    protected override void OnDoEnable()
    {
        // Guide responses are registered before base.OnDoEnable runs.
        GuideData.Instance.RegisterResponse(EGuideStep.MatchTeach_SelectTeachTab, ShowGuide);
        GuideData.Instance.RegisterResponse(EGuideStep.MatchTeach_ClickTeachBtn, ShowGuide);

        base.OnDoEnable();

        EventManager.AddL2UEventListener<EPlayerSettingType>("L2U_PlayerSettings_PlayerSettingRsp", HandlePlayerSettingRsp);
        EventManager.AddL2UEventListener("L2U_PlayerSettings_PlayerSettingNtf", HandlePlayerSettingNtf);
    }

    protected override void OnDoDisable()
    {
        base.OnDoDisable();

        EventManager.RemoveL2UEventListener<EPlayerSettingType>("L2U_PlayerSettings_PlayerSettingRsp", HandlePlayerSettingRsp);
        EventManager.RemoveL2UEventListener("L2U_PlayerSettings_PlayerSettingNtf", HandlePlayerSettingNtf);
    }

    /// <summary>
    /// 根据索引值点击匹配教学
    /// </summary>
    public void OnClickMatchTeach(int idx)
    {
        GetNewbieTeachReq req = new GetNewbieTeachReq();
        // idx is cast directly to EDanceMode, so each caller must pass that mode's numeric value.
        req.mode = (EDanceMode)idx;
        ClientNet.SendMessage(req);
        CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_MUSIC_GET_NEWBIE_TEACH_RSP);
    }

    public void OnClickTab(Toggle toggle)
    {
        // Toggles also report being switched off, and those events are ignored.
        if (!toggle.isOn)
            return;

        int tab = m_Toggles.IndexOf(toggle);
        if (m_CurTab == tab)
            return;

        // Locking the chosen toggle stops a second click from switching it off and leaving no tab
        // selected.
        toggle.interactable = false;
        for (int i = 0; i < m_Toggles.Count; ++i)
        {
            if (i == tab)
                continue;

            // Only a toggle locked by an earlier selection is unlocked and switched off. This
            // keeps exactly one toggle locked.
            if (m_Toggles[i].interactable == false)
            {
                m_Toggles[i].interactable = true;
                m_Toggles[i].isOn = false;
            }
        }

        m_CurTab = tab;
        RefreshTab(m_CurTab);

        // Triggered on every tab change, not only on the teaching tab.
        GuideData.Instance.Trigger(EGuideStep.MatchTeach_ClickTeachBtn);
    }

    public void OnClickClose()
    {
        // Resetting to -1 makes the first tab count as a new selection when the window opens
        // again, so RefreshTab runs for it.
        m_CurTab = -1;

        UIManager.HideUI(EWndID.UI_GameSetting);
    }

    public void OnClickUserCentre()
    {
        PCommonLogic.SendUserCenterMessage();
    }

    public void OnClickMoMoBar()
    {
    }

    public void OnClickFeedBack()
    {
        PCommonLogic.SendContactUsMessage();
    }

    private void RefreshSwitches()
    {
        if (m_SwitchItemList.Count > 0)
        {
            for (int i = 0; i < m_SwitchItemList.Count; i++)
            {
                m_SwitchItemList[i].RefreshItem();
            }
        }
    }

    private void RefreshTeachModeObjects()
    {
        Dictionary<EDanceMode, bool> danceModeMap = ServerSetting.SceneSetting.danceModeMap;
        if (m_TeachModeObjects != null && danceModeMap != null)
        {
            foreach (var kv in danceModeMap)
            {
                // Mode values start at 1, so mode 1 maps to object 0. Modes outside the object
                // list are skipped.
                int index = (int)kv.Key - 1;
                if (index >= 0 && index < m_TeachModeObjects.Count)
                {
                    if (m_TeachModeObjects[index] != null)
                        m_TeachModeObjects[index].SetActive(kv.Value);
                    else
                        GlobalFunc.LogError("ListContent Is Null");
                }
            }
        }
    }

    private void RefreshMomoBtns()
    {
        // The forum button appears only on the platform checked here and only when the server's
        // player setting switch is on. The other two buttons are always shown.
        bool bMomoBtn = PCommonLogic.PlatformID == EPID.MOMO;
        m_PersonalCenterBtn.SetActive(true);
        m_GameBbsBtn.SetActive(bMomoBtn && ServerSetting.SwitchSetting.playerSetting);
        m_FeedbackBtn.SetActive(true);
    }

    /// <summary>
    /// 接收到服务器返回的玩家设置
    /// </summary>
    private void HandlePlayerSettingRsp(EPlayerSettingType settingType)
    {
        if (m_SwitchItemList.Count > 0)
        {
            for (int i = 0; i < m_SwitchItemList.Count; i++)
            {
                SettingsSwitchItem item = m_SwitchItemList[i];
                // Only the first switch with the matching type is refreshed.
                if (item.SettingType == settingType)
                {
                    item.RefreshItem();
                    break;
                }
            }
        }
    }

    private void HandlePlayerSettingNtf()
    {
        RefreshSwitches();
    }

    #region tab

    private void RefreshTab(int tab)
    {
        // Tab 2 shows the offset view, which reloads its value from PlayerSettingsLogic. Other tab
        // values change nothing.
        switch (tab)
        {
            case 0:
                m_MatchTeach.gameObject.SetActive(false);
                m_Setting.gameObject.SetActive(true);
                m_CorrectOffsetView.HideView();
                break;
            case 1:
                m_MatchTeach.gameObject.SetActive(true);
                m_Setting.gameObject.SetActive(false);
                m_CorrectOffsetView.HideView();
                break;
            case 2:
                m_CorrectOffsetView.ShowView();
                m_MatchTeach.gameObject.SetActive(false);
                m_Setting.gameObject.SetActive(false);
                break;
        }
    }

    void ShowGuide()
    {
        // Guide responses may fire while the window is inactive, and a coroutine cannot be started
        // on an inactive object.
        if (!isActiveAndEnabled)
            return;

        StartCoroutine(DrawGuide());
    }

    /// <summary>  
    /// 隐藏引导对象
    /// </summary>
    void HideGuide()
    {
        // 引导遮罩处于显示状态且挂在本界面的UICanvas下时 释放
        if (CommonUI.Instance.CommonGuide.gameObject.activeSelf && CommonUI.Instance.CommonGuide.transform.parent == UICanvas.transform)
        {
            // 释放
            CommonUI.Instance.CommonGuide.Free();
        }
    }

    IEnumerator DrawGuide()
    {
        // Waits one frame before reading the guide step and the target positions.
        yield return null;

        if (GuideData.Instance.CurrentStep == EGuideStep.MatchTeach_SelectTeachTab)
        {
            // Toggle 1 is the teaching tab that the first guide step points at.
            RectTransform rectTransform = m_Toggles[1].gameObject.GetComponent<RectTransform>();
            CommonUI.Instance.CommonGuide.ShowUI(UICanvas.transform, new GuidePosData[] { new GuidePosData(rectTransform.position, rectTransform.rect) });
        }
        else if (GuideData.Instance.CurrentStep == EGuideStep.MatchTeach_ClickTeachBtn)
        {
            CommonUI.Instance.CommonGuide.ShowUI(UICanvas.transform, new GuidePosData[] { new GuidePosData(m_AuditionMatchBtn.position, m_AuditionMatchBtn.rect) });
        }
    }
    #endregion
}

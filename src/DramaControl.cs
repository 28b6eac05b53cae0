/*
 * Runs the drama window, which has story items, camp buttons for the chosen story, and map, reward
 * and rank tab views that all read the current tab, drama id and camp id. PrepareToShow picks the
 * drama, and the camp when given a stage id, before ReadyToShow selects the map tab, starts
 * loading the dialogue animations and opens any pending stage after a delay. Choosing a story
 * calls SelectDrama, which rebuilds the camp buttons through RefreshCampBtn; choosing a camp calls
 * SelectCamp, which shows the active tab's view. Stamina (thew) lives in DramaLogic's shared
 * fields: Update recomputes the recovery countdown every frame, and notifications attached in
 * OnDoEnable refresh the label, the quest count and the reward red point. AlreadyHide releases the
 * animations that the load coroutine marks ready on the models.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Protocols;
using UnityEngine;
using UnityEngine.UI;

public class DramaControl : UIWindow
{
    [SerializeField] private RectTransform m_ViewContainer;
    [SerializeField] private DramaMapView DMapView;
    [SerializeField] private CampRewardView m_CRewardView;
    [SerializeField] private DramaRankView m_DRankView;

    [SerializeField] private Toggle[] m_TabToggleList;

    [SerializeField] private DramaItem m_PreDramaItem;
    [SerializeField] private Transform m_DramaItemPTF;
    private readonly Dictionary<int, DramaItem> m_DicDramaItemManager = new Dictionary<int, DramaItem>();

    [SerializeField] private CampBtnItem m_PreCampBtnItem;
    [SerializeField] private Transform m_CampBtnPTF;
    /// <summary>
    /// Holds the camp buttons of the selected drama only, keyed by camp id; RefreshCampBtn moves
    /// them into mCampBtnPool and refills this on every drama change.
    /// </summary>
    private readonly Dictionary<int, CampBtnItem> m_DicCampBtnManager = new Dictionary<int, CampBtnItem>();

    /// <summary>
    /// Holds hidden camp buttons for reuse. RefreshCampBtn takes from the front and instantiates
    /// the prefab only when the pool is empty, so buttons are never destroyed.
    /// </summary>
    private readonly List<CampBtnItem> mCampBtnPool = new List<CampBtnItem>();

    [SerializeField] private Text m_TxtThewValue;

    [SerializeField] private SystemIntro m_SystemDescriptionPre;
    private SystemIntro m_SystemIntro;
    private SystemIntro SystemIntro
    {
        get
        {
            // Built once from the prefab and parented under this window. A zero anchoredPosition3D
            // and sizeDelta make its rect match its anchor rectangle, and later reads return the
            // same instance.
            if (m_SystemIntro == null)
            {
                var obj = Instantiate(m_SystemDescriptionPre.gameObject);
                obj.transform.SetParent(transform);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                var tran = obj.GetComponent<RectTransform>();
                tran.anchoredPosition3D = Vector3.zero;
                tran.sizeDelta = Vector2.zero;

                m_SystemIntro = obj.GetComponent<SystemIntro>();
            }
            return m_SystemIntro;
        }
    }
    [SerializeField] private Text m_TxtTips;

    [SerializeField] private Button m_BtnQuest;
    [SerializeField] private GameObject m_QuestTip;
    [SerializeField] private Text m_QuestCountTxt;

    [SerializeField] private DramaModelView m_OwnModel;
    [SerializeField] private DramaModelView m_BossModel;

    [SerializeField] private GameObject m_RedPoint = null;

    // 对话动作资源
    private readonly List<AnimationLoader> mDramaDialogueAniList = new List<AnimationLoader>();

    [SerializeField] private UnityEngine.UI.Image m_AddStrenghBtnImg;

    /// <summary>
    /// -1 means nothing is chosen. ShowView() does nothing while the tab is None or either id is
    /// not positive.
    /// </summary>
    private EDramaTabs mCurDramaTab;
    private int mCurDramaId = -1;
    private int mCurCampId = -1;
    private float m_CurTime;
    private bool mInitedDramaList;

    protected override void PrepareToShow(object uiData)
    {
        if (uiData != null)
        {
            // uiData must be a boxed int stage id. An unknown stage or camp leaves the earlier ids
            // in place.
            var stageId = (int)uiData;
            var stageEntry = DramaLogic.Instance.GetStageEntryByStageId(stageId);
            if (stageEntry != null)
            {
                mCurCampId = stageEntry.CampId;
                var campEntry = DramaLogic.Instance.GetDramaCampEntryByCampId(mCurCampId);
                if (campEntry != null)
                {
                    mCurDramaId = campEntry.DramaId;
                }
            }
        }
        // This runs even without uiData. It keeps a positive mCurDramaId and otherwise falls back
        // to the first story item.
        mCurDramaId = InitDramaList();
    }

    protected override void ReadyToShow(object uiData)
    {
        CommonUI.Instance.OperatePanel.RegisterAttach(transform);
        CommonUI.Instance.PersonalBoard.RegisterAttach(transform);
        CommonUI.Instance.WishView.RegisterAttach(transform);
        // With openUI true, the label keeps its current text until the tween ends.
        RefreshThew(true);
        RefreshDramaStatus();
        ShowView(EDramaTabs.DramaMap, mCurDramaId);
        StartCoroutine(LoadExhibitionAni());
        RefreshQuestStatus();

        // OpenStage clears the pending id after opening it, so each pending stage opens once.
        if(DramaLogic.Instance.m_ShowStageId != 0)
        {
            StartCoroutine(OpenStage());
        }

        SetSystemOnOff();
    }
    /// <summary>
    /// 系统开关
    /// </summary>
    private void SetSystemOnOff()
    {
        // With the strength system off, the button image gets a different material, and
        // OnClickAddThew blocks the purchase separately. Tab index 1 shows only when the prestige
        // system is on, so m_TabToggleList needs at least two entries.
        GlobalFunc.SetImgMaterial(m_AddStrenghBtnImg, !SystemOnOffData.IsOn(SystemOnOffType.DramaStrength));
        m_TabToggleList[1].gameObject.SetActive(SystemOnOffData.IsOn(SystemOnOffType.DramaPrestige));
    }

    protected override void AlreadyHide()
    {
        CommonUI.Instance.OperatePanel.UnRegisterAttach(transform);
        CommonUI.Instance.PersonalBoard.UnRegisterAttach(transform);
        CommonUI.Instance.WishView.UnRegisterAttach(transform);

        //释放资源
        for (int i = 0; i < mDramaDialogueAniList.Count; i++)
        {
            // Null loaders are skipped. The loaded flags are cleared as well, so the next show
            // must reload the animations before the models treat them as loaded.
            if (mDramaDialogueAniList[i] != null)
            {
                mDramaDialogueAniList[i].ReleaseAnimation();
            }
        }
        mDramaDialogueAniList.Clear();
        m_OwnModel.mAniLoaded = false;
        m_BossModel.mAniLoaded = false;
        m_BossModel.RemoveModels();
        m_OwnModel.RemoveModels();
    }

    private void Update()
    {
        if (DramaLogic.Instance.m_MaxThew > DramaLogic.Instance.m_Thew)
        {
            m_CurTime = Time.deltaTime;
            // The countdown runs only below max: remaining = m_ThewCountDownS − (now −
            // m_SiceLastTime). For example, 300 − (220 − 100) = 180, shown as 03:00. At zero or
            // below, the tip keeps its last text until RefreshThew restarts the base time.
            DramaLogic.Instance.m_DueTime = DramaLogic.Instance.m_ThewCountDownS - (Time.realtimeSinceStartup - DramaLogic.Instance.m_SiceLastTime);
            if (DramaLogic.Instance.m_DueTime > 0)
            {
                m_TxtTips.text = SystemTips.GetTipsContent(ETipsCode.Drama_ThewTips) + CalOnlineTime(DramaLogic.Instance.m_DueTime);
            }

            m_TxtTips.gameObject.SetActive(true);
        }
        else
        {
            m_TxtTips.text = SystemTips.GetTipsContent(ETipsCode.Drama_Tips);
            m_CurTime = 0;
            // At max the countdown is held at zero, so the next RefreshThew restarts it from a
            // full period.
            DramaLogic.Instance.m_DueTime = 0f;

        }
    }

    /// <summary>
    /// 初始化故事列表
    /// </summary>
    private int InitDramaList()
    {
        int retDramaId = mCurDramaId;
        if (!mInitedDramaList)
        {
            var dramaEntries = DramaLogic.Instance.GetDramaEntrys();
            for (int i = 0; i < dramaEntries.Count; i++)
            {
                var tempGO = Instantiate(m_PreDramaItem.gameObject);
                var tempScript = tempGO.GetComponent<DramaItem>();
                tempScript.IntiDramaItem(dramaEntries[i], this, m_DramaItemPTF);
                m_DicDramaItemManager.Add(dramaEntries[i].Id, tempScript);
            }
            mInitedDramaList = true;
        }

        // With no valid drama chosen, this takes the first key the dictionary enumerates. With no
        // story entries, the input id comes back unchanged.
        if (mCurDramaId <= 0)
        {
            foreach (var it in m_DicDramaItemManager)
            {
                retDramaId = it.Key;
                break;
            }
        }
        return retDramaId;
    }
    /// <summary>
    /// 刷新故事状态
    /// </summary>
    private void RefreshDramaStatus()
    {
        foreach (var it in m_DicDramaItemManager)
        {
            it.Value.RefreshDramaStatus();
        }
    }

    /// <summary>
    /// 刷新体力
    /// </summary>
    /// <param name="openUI">Open 更换场景 互斥</param>
    private void RefreshThew(bool openUI = false)
    {
        // A finished or unset countdown restarts from a full period at the current real time,
        // which is the base Update counts down from.
        if (DramaLogic.Instance.m_DueTime <= 0)
        {
            DramaLogic.Instance.m_DueTime = DramaLogic.Instance.m_ThewCountDownS;
            DramaLogic.Instance.m_SiceLastTime = Time.realtimeSinceStartup;
        }
        // Outside window opening, the label first shows m_UsedThew. Once the 1-second grow tween
        // ends, it returns to scale 1 and shows m_Thew.
        if (openUI == false)
        {
            m_TxtThewValue.text = DramaLogic.Instance.m_UsedThew + "/" + DramaLogic.Instance.m_MaxThew;
        }
        TweenScale.Tween(m_TxtThewValue.gameObject, new Vector3(1.3f, 1.3f, 1.3f), EaseType.Linear, LoopType.None, 1f, () =>
        {
            m_TxtThewValue.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);

            m_TxtThewValue.text = DramaLogic.Instance.m_Thew + "/" + DramaLogic.Instance.m_MaxThew;
        });
        // At or above max, the label is written and reset at once and then pulses with a ping-pong
        // tween.
        if (DramaLogic.Instance.m_MaxThew <= DramaLogic.Instance.m_Thew)
        {
            m_TxtThewValue.text = DramaLogic.Instance.m_Thew + "/" + DramaLogic.Instance.m_MaxThew;
            m_TxtThewValue.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            TweenScale.Tween(m_TxtThewValue.gameObject, new Vector3(1.3f, 1.3f, 1.3f), EaseType.Linear, LoopType.Pingpong, 1f, null);
        }
    }

    private string CalOnlineTime(float seconds)
    {
        // The cast truncates to whole seconds. For example, 3725.9 becomes 3725, which is 1 h, 2
        // min and 5 s and shows as 01:02:05; 125 shows as 02:05 because hours are dropped under
        // one hour.
        int iTotalHours = (int)seconds / 3600;
        int iSurplusMinute = ((int)seconds - iTotalHours * 3600) / 60;
        int iSurplusSencond = (int)seconds - iTotalHours * 3600 - iSurplusMinute * 60;

        string timeCount;
        if (iTotalHours > 0)
        {
            timeCount = string.Format("{0:D2}:{1:D2}:{2:D2}", iTotalHours, iSurplusMinute, iSurplusSencond);
        }
        else
        {
            timeCount = string.Format("{0:D2}:{1:D2}", iSurplusMinute, iSurplusSencond);
        }
        return timeCount;
    }

    private void RefreshQuestStatus()
    {
        int finishedCount = DramaQuestLogic.Instance.FinishedQuestTotalCount;
        // The tip shows when any quest is finished. The count is daily quests not yet rewarded, so
        // 5 daily quests with 2 rewarded shows (3).
        m_QuestTip.SetActive(finishedCount > 0);
        m_QuestCountTxt.text = "(" + (DramaQuestLogic.Instance.GetDramaQuestByType(Protocols.EDramaQuestCatalog.Daily).Count - DramaQuestLogic.Instance.GetRewardedQuestCount(Protocols.EDramaQuestCatalog.Daily)) + ")";
    }
    private int RefreshCampBtn(int dramaId)
    {
        // Returns mCurCampId if the drama contains it and otherwise the drama's first camp. If the
        // drama has no camps, mCurCampId is returned unchanged.
        int retCampId = mCurCampId;

        // Every current button is hidden and pooled before the dictionary is cleared. Only buttons
        // taken back out of the pool reach RefreshBtn; the rest stay hidden.
        mCampBtnPool.AddRange(m_DicCampBtnManager.Values);
        for (int i = 0; i < mCampBtnPool.Count; i++)
        {
            mCampBtnPool[i].gameObject.SetActive(false);
        }
        m_DicCampBtnManager.Clear();
        var campIdList = DramaLogic.Instance.GetCampListByDramaId(dramaId);
        for (int i = 0; i < campIdList.Count; i++)
        {
            // This is checked once, on the first entry. For example, mCurCampId 7 with camps [3,
            // 4] returns 3.
            if (i == 0 && !campIdList.Contains(mCurCampId))
            {
                retCampId = campIdList[i];
            }

            CampBtnItem tempScript = null;
            if (mCampBtnPool.Count > 0)
            {
                tempScript = mCampBtnPool[0];
                mCampBtnPool.RemoveAt(0);
            }
            else
            {
                var tempGo = Instantiate(m_PreCampBtnItem.gameObject);
                tempScript = tempGo.GetComponent<CampBtnItem>();
                tempScript.InitCampBtn(this, m_CampBtnPTF);
            }
            tempScript.transform.SetAsLastSibling();
            var campEntry = DramaLogic.Instance.GetDramaCampEntryByCampId(campIdList[i]);
            // The list index picks the colour, so the first camp gets ECampColor value 0. A camp
            // id repeated in the list would make Add throw.
            tempScript.RefreshBtn((ECampColor)i, campIdList[i], campEntry.Name);
            m_DicCampBtnManager.Add(campIdList[i], tempScript);

        }
        return retCampId;
    }

    /// <summary>
    /// dramaId is a story Id key, not a position.
    /// </summary>
    public void SelectDrama(int dramaId, bool selectCamp)
    {
        mCurDramaId = dramaId;

        foreach (var it in m_DicDramaItemManager)
        {
            it.Value.ChangeDramaItemStatus(dramaId == it.Key);
        }
        // The camp buttons are rebuilt on every call, even when the same drama is chosen again.
        int campId = RefreshCampBtn(mCurDramaId);
        // Without selectCamp, mCurCampId keeps its old value, which may not belong to the new
        // drama.
        if (selectCamp)
        {
            SelectCamp(campId);
        }
    }

    public void SelectCamp(int campId)
    {
        mCurCampId = campId;

        foreach (var it in m_DicCampBtnManager)
        {
            it.Value.ChangeBtnStatus(campId == it.Key);
        }
        ShowView();
    }

    public void ShowRankImgTips(bool show)
    {
        m_BtnQuest.gameObject.SetActive(show);

    }

    #region UI Event

    public void OnToggleSelectDramaTab(Toggle toggle)
    {
        if (!toggle.isOn) return;

        // The toggle's GameObject name must spell an EDramaTabs member exactly, because string
        // lookups in Enum.IsDefined are case-sensitive. Toggles with other names are ignored.
        if (Enum.IsDefined(typeof(EDramaTabs), toggle.gameObject.name))
        {
            mCurDramaTab = (EDramaTabs)Enum.Parse(typeof(EDramaTabs), toggle.gameObject.name);
            ShowView();
        }
    }

    public void OnShowDramaQuestWindow()
    {
        UIManager.ShowUISync(EWndID.UI_DramaQuest);
    }

    public void OnClickDramaContinue()
    {
        if (mCurDramaTab != EDramaTabs.DramaMap)
        {
            ToggleDramaTabs(EDramaTabs.DramaMap);
        }
        DMapView.DramaContinue();
    }

    public void OnClickClose()
    {
        // Both branches hide the window. Only when UIRelation has no entry for it is the
        // WorldScene camera also reset, and only if the current scene has one.
        if (UIManager.uimanager.UIRelation.ContainsKey(EWndID.UI_Drama))
        {
            UIManager.HideUI(EWndID.UI_Drama);
        }
        else
        {
            UIManager.HideUI(EWndID.UI_Drama);
            var sceneScript = MSceneBehaviour.Current.GetComponent<WorldScene>();
            if (sceneScript != null)
            {
                sceneScript.ResetCamera(EWndID.UI_World, true);
            }
        }
    }

    public void OnClickTips()
    {
        SystemIntro.ShowView(SystemTips.GetIntroContent("Drama_DetailInfo"));
    }

    #region 增加体力
    /// <summary>
    /// 增加体力按钮
    /// </summary>
    public void OnClickAddThew()
    {
        if (!SystemOnOffData.IsOn(SystemOnOffType.DramaStrength))
        {
            SystemOnOffData.NotAvailableTip();
            return;
        }
        // m_ThewBuyTimes counts purchases already made. The price comes from entry m_ThewBuyTimes
        // + 1, and the tip shows MaxBuyThewTimes − m_ThewBuyTimes left, so max 5 with 2 bought
        // uses entry 3 and shows 3. A missing entry or currency item shows nothing.
        if (DramaLogic.Instance.m_ThewBuyTimes >= DramaLogic.Instance.MaxBuyThewTimes)//最大次数
        {
            CommonUI.Instance.BubbleTips.Push(SystemTips.GetTipsContent(Protocols.Error.ErrorID.DramaStage_BuyThew_Exceed_Max_Times.ToString()));
        }
        else
        {
            StaticData.DramaBuyThewTimesEntry data = DramaLogic.Instance.GetBuyThewTimesEntry(DramaLogic.Instance.m_ThewBuyTimes + 1);
            if (data != null)
            {
                var item = StaticData.StaticDataVisitor.Instance.GetDataById<StaticData.SpecialItemResStaticData>(data.CostMoneyType);
                if (item != null)
                {
                    string content = SystemTips.GetTipsContent("GuildBoss_CheckBuyTimes", new[] { data.CostMoneyNum + item.Res, (DramaLogic.Instance.MaxBuyThewTimes - DramaLogic.Instance.m_ThewBuyTimes).ToString() });
                    CommonUI.Instance.TipsBox.ShowYesNoTipsBox(new TipsBoxContent(content), AddThewTimesYes, null);
                }
            }
        }
    }

    /// <summary>
    /// 添加体力弹窗
    /// </summary>
    void AddThewTimesYes()
    {
        // The wait is keyed by the buy response id and starts before the request is sent.
        CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_DRAMA_BUY_THEW_RSP);
        ClientNet.SendMessage(new DramaBuyThewReq());

    }

    #endregion
    #endregion

    #region private helper

    private void ShowView(EDramaTabs dramaTab, int dramaId)
    {
        // Clearing the tab and drama id makes any ShowView() reached while the tabs toggle return
        // early, until SelectDrama sets the drama id again.
        mCurDramaTab = EDramaTabs.None;
        mCurDramaId = -1;
        ToggleDramaTabs(dramaTab);
        if (m_DicDramaItemManager.ContainsKey(dramaId))
        {
            m_DicDramaItemManager[dramaId].OnSelectDrama(true);
        }
        //total quest tips status
        var campData = DramaLogic.Instance.GetCampStatusByCampId(mCurCampId);
        // The red point turns on if any reward state equals 1 and off otherwise; for example, [0,
        // 1] ends on. A missing camp or an empty list leaves it unchanged.
        if (campData != null)
        {
            for (int i = 0; i < campData.RewardStates.Count; i++)
            {
                if (campData.RewardStates[i] == 1)
                {
                    m_RedPoint.SetActive(true);
                    break;
                }
                else
                {
                    m_RedPoint.SetActive(false);
                }
            }
        }

    }

    private void ShowView()
    {
        if (mCurDramaTab == EDramaTabs.None || mCurDramaId <= 0 || mCurCampId <= 0)
        {
            return;
        }

        // DramaMap and any other tab fall to the default branch, which is also the only branch
        // that shows the quest button. Each branch hides the other two views.
        switch (mCurDramaTab)
        {
            case EDramaTabs.DramaReward:
                DMapView.HideMapView();
                m_CRewardView.ShowRewardView(mCurDramaId, mCurCampId);
                m_DRankView.HideRankView();
                break;
            case EDramaTabs.DramaRank:
                DMapView.HideMapView();
                m_CRewardView.HideRewardView();
                m_DRankView.ShowRankView(mCurDramaId, mCurCampId, this);
                break;
            default:
                DMapView.ShowMapView(mCurDramaId, mCurCampId);
                m_CRewardView.HideRewardView();
                m_DRankView.HideRankView();
                ShowRankImgTips(true);
                break;
        }
    }

    private void ToggleDramaTabs(EDramaTabs dramaTab)
    {
        // Each toggle is cleared while deactivated and then reactivated before the matching one is
        // switched on. If no GameObject name equals the tab's enum name, every tab ends off.
        for (int i = 0; i < m_TabToggleList.Length; i++)
        {
            m_TabToggleList[i].gameObject.SetActive(false);
            m_TabToggleList[i].isOn = false;
            m_TabToggleList[i].gameObject.SetActive(true);
        }
        for (int j = 0; j < m_TabToggleList.Length; j++)
        {
            if (dramaTab.ToString() == m_TabToggleList[j].gameObject.name)
            {
                m_TabToggleList[j].isOn = true;
                break;
            }
        }
    }

    private void OnHandleCampUpdateNtf(Protocol netmsg)
    {
        CampUpdateNtf ntf = netmsg.GetBody() as CampUpdateNtf;
        RefreshDramaStatus();
        // The reward buttons take the notified states, but the red point is recomputed from
        // DramaLogic's status for the current camp, using the same rule as ShowView.
        m_CRewardView.RefreshBtnStatus(ntf.Data.RewardStates);
        var campData = DramaLogic.Instance.GetCampStatusByCampId(mCurCampId);
        if (campData != null)
        {
            for (int i = 0; i < campData.RewardStates.Count; i++)
            {
                if (campData.RewardStates[i] == 1)
                {
                    m_RedPoint.SetActive(true);
                    break;
                }
                else
                {
                    m_RedPoint.SetActive(false);
                }
            }
        }
    }
    private void OnHandleRushContinue(int stageId)
    {
        DMapView.RushContinue(stageId);
    }
    private void OnHandleSystemOnOff()
    {
        SetSystemOnOff();
    }
    private void OnHandleThewNtf(Protocols.Protocol netMsg)
    {
        RefreshThew();
    }

    private void OnHandleDramaQuestUpdateNtf(Protocols.Protocol netmsg)
    {
        RefreshQuestStatus();
    }

    private void OnHandleThewResetNtf(Protocols.Protocol netmsg)
    {
        RefreshThew();
        // When used thew is below m_Thew, the countdown is set back to a full period. While below
        // max, Update recomputes it from m_SiceLastTime on its next frame.
        if (DramaLogic.Instance.m_UsedThew < DramaLogic.Instance.m_Thew)
        {
            m_CurTime = 0f;
            DramaLogic.Instance.m_DueTime = DramaLogic.Instance.m_ThewCountDownS;
        }
    }
    #endregion

    protected override void OnDoEnable()
    {
        AttachUIMsgProcessor((ushort)Protocols.ProtoID.CMD_CAMP_UPDATE_NTF, OnHandleCampUpdateNtf);
        AttachUIMsgProcessor((ushort)Protocols.ProtoID.CMD_DRAMA_THEW_NTF, OnHandleThewNtf);
        EventManager.AddU2UEventListener<int>("U2U_Drama_ClickRushContinue", OnHandleRushContinue);
        EventManager.AddL2UEventListener("L2U_System_PlayerExpandStaticDataNtf", OnHandleSystemOnOff);
        AttachUIMsgProcessor((ushort)Protocols.ProtoID.CMD_DRAMA_QUEST_UPDATE_NTF, OnHandleDramaQuestUpdateNtf);
        AttachUIMsgProcessor((ushort)Protocols.ProtoID.CMD_DRAMA_THEW_COUNTDOWN_RESET_NTF, OnHandleThewResetNtf);
    }

    protected override void OnDoDisable()
    {
        DetachUIMsgProcessor((ushort)Protocols.ProtoID.CMD_CAMP_UPDATE_NTF);
        DetachUIMsgProcessor((ushort)Protocols.ProtoID.CMD_DRAMA_THEW_NTF);
        DetachUIMsgProcessor((ushort)Protocols.ProtoID.CMD_DRAMA_QUEST_UPDATE_NTF);
        EventManager.RemoveU2UEventListener<int>("U2U_Drama_ClickRushContinue", OnHandleRushContinue);
        EventManager.RemoveL2UEventListener("L2U_System_PlayerExpandStaticDataNtf", OnHandleSystemOnOff);
        DetachUIMsgProcessor((ushort)Protocols.ProtoID.CMD_DRAMA_THEW_COUNTDOWN_RESET_NTF);
    }

    #region

    /// <summary>
    /// 加载对话动作资源
    /// </summary>
    IEnumerator LoadExhibitionAni()
    {
        // Each name gets two loaders, a _boy and a _girl variant, so 3 names give 6 loaders.
        var aniList = DramaLogic.Instance.m_DialogueAniList;
        for (int i = 0; i < aniList.Count; i++)
        {
            //男
            mDramaDialogueAniList.Add(AnimationLoader.LoadAnimation(aniList[i] + "_boy"));
            //女
            mDramaDialogueAniList.Add(AnimationLoader.LoadAnimation(aniList[i] + "_girl"));
        }

        bool bEnd = mDramaDialogueAniList.Count == 0;
        // Polled once per frame; null loaders count as ready, and an empty list ends at once.
        while (!bEnd)
        {
            yield return null;
            foreach (var aniLoader in mDramaDialogueAniList)
            {
                if (aniLoader != null && !aniLoader.AssetReady)
                {
                    bEnd = false;
                    break;
                }
                else
                {
                    bEnd = true;
                }
            }
        }

        // The models get their loaded flag only after every loader is ready.
        m_OwnModel.mAniLoaded = true;
        m_BossModel.mAniLoaded = true;

    }

    #endregion

    IEnumerator OpenStage()
    {
        // WaitForSeconds counts scaled game time. The pending id is copied to m_CurStageId and
        // broadcast before it is cleared.
        yield return new WaitForSeconds(1.0f);
        DramaLogic.Instance.m_CurStageId = DramaLogic.Instance.m_ShowStageId;
        EventManager.BroadcastU2UEvent("U2U_Drama_ClickStage", DramaLogic.Instance.m_ShowStageId);
        DramaLogic.Instance.m_ShowStageId = 0;
    }
}

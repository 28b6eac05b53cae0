/*
 * Drives the lucky-treasure activity window: it shows a countdown to the activity's start or end,
 * lists the activity's entries in a pooled list plus one recommended slot, and routes server
 * messages to the matching entry view. PrepareToShow takes the entry dictionary from the list
 * notification and builds the first tab through RefreshUI, which binds the pool via
 * CheckCreateRewardItems; the two toggle handlers rebuild it for the other type. Item updates, buy
 * notices and status changes are matched to views by entry id, and the recommended flag and m_Type
 * choose between m_RecommendItem and the pool. Message handlers are attached in OnDoEnable and
 * detached in OnDoDisable, and while the activity is open JudgeTime replays stored buy notices
 * after more than a minute of server time without one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Protocols;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;


public class LuckTreasureControl : UIWindow
{
    /// <summary>
    /// Index 0 is the one-draw tab and index 1 the ten-draw tab, as PrepareToShow sets them.
    /// </summary>
    [SerializeField]
    private Toggle[] m_Toggles;
    [SerializeField]
    private GameObject m_OneToggleImg;
    [SerializeField]
    private GameObject m_TenToggleImg;
    [SerializeField]
    private Image m_AdImgs;
    /// <summary>
    /// Index 0 is shown on the OneIndiana tab and index 1 on the TenIndiana tab.
    /// </summary>
    [SerializeField]
    private Sprite[] m_AdSprites;
    [SerializeField]
    private Text m_ActivityOpenTime;
    [SerializeField]
    private GameObject m_ActivityClose;
    [SerializeField]
    private RectTransform m_ItemLayout;//item根节点
    [SerializeField]
    private GameObject m_TreasureItem;//抽奖物品信息

    /// <summary>
    /// Slot for the entry whose config has IsRecommend == 1 and the current type; it is not part of
    /// m_Elems.
    /// </summary>
    [SerializeField]
    private TreasureItem m_RecommendItem;

    [SerializeField]
    private InvolvedPlayersView m_InvolvedPlayerView;
    [SerializeField]
    private BuyCodeView m_BuyViewView;
    [SerializeField]
    private RewardMessageView m_RewardMsgView;

    [SerializeField]
    private IndianaRewardBox m_GetRewardBox;
    [SerializeField]
    private SystemIntro m_SystemDescriptionPre;

    /// <summary>
    /// Pool of list views; it only grows, and slots beyond m_BoundCount are hidden rather than
    /// destroyed.
    /// </summary>
    private List<TreasureItem> m_Elems = new List<TreasureItem>();
    // How many slots of m_Elems the last CheckCreateRewardItems bound; the rest hold no entry.
    private int m_BoundCount = 0;

    /// <summary>
    /// Entries keyed by entry id, replaced whole by list notifications and patched one entry at a
    /// time by item updates.
    /// </summary>
    private Dictionary<int, IndianaItem> m_ItemDic = new Dictionary<int, IndianaItem>();

    /// <summary>
    /// Time.time of the last one-second tick in Update, and also the moment the countdown is
    /// measured from, so the countdown only moves once per tick.
    /// </summary>
    private float m_CurTime = 0f;
    /// <summary>
    /// Time.time at which the countdown reaches zero.
    /// </summary>
    private float m_RewDueTime = 0f;

    private SystemIntro m_SystemIntro;

    // 类型
    private EIndianaType m_Type;

    // 活动时间
    private StaticData.ActivityStaticData m_Data;

    /// <summary>
    /// Builds the intro panel from its prefab on first use, parented under this window with zero
    /// position and size delta, and reuses it afterwards.
    /// </summary>
    private SystemIntro SystemIntro
    {
        get
        {
            if (m_SystemIntro == null)
            {
                var g = Instantiate(m_SystemDescriptionPre.gameObject);
                g.transform.SetParent(transform);
                g.transform.localPosition = Vector3.zero;
                g.transform.localScale = Vector3.one;

                var rect = g.GetComponent<RectTransform>();
                rect.anchoredPosition3D = Vector3.zero;
                rect.sizeDelta = Vector2.zero;

                m_SystemIntro = g.GetComponent<SystemIntro>();
            }
            return m_SystemIntro;
        }
    }

    /// <summary>
    /// Seeds the countdown from server time: seconds until the begin time if the activity has not
    /// started, else seconds until the end time if it is active; with no activity data the
    /// countdown stays 0.
    /// </summary>
    void Start()
    {
        m_Data = ActivityLogic.Instance.GetActivityData().GetActivityStaticDataByType(StaticData.ACTIVITY_TYPE.Indiana);
        if (m_Data != null && m_Data.GetBeginTime() > ServerTime.Instance.CurServerTime)
        {
            CountDownTime = (float) (m_Data.GetBeginTime() - ServerTime.Instance.CurServerTime).TotalSeconds;
        }
        else if (m_Data != null && m_Data.CheckActivate(ServerTime.Instance.CurServerTime) && m_Data.GetEndTime() > ServerTime.Instance.CurServerTime)
        {
            CountDownTime = (float)(m_Data.GetEndTime() - ServerTime.Instance.CurServerTime).TotalSeconds;
        }
    }

    void Update()
    {
        // Runs at most once per second of game time; the CountDownTime setter zeroes m_CurTime so
        // the first tick after it fires at once.
        if (Time.time - m_CurTime > 1)
        {
            m_CurTime = Time.time;
            // When m_Data is null the countdown is never set, so this stays false and m_Data is
            // not touched. Example: due at 3800 and a tick at 100 leaves 3700 seconds, shown as
            // 01:01:40.
            if (CountDownTime != 0)
            {
                if (m_Data.GetBeginTime() > ServerTime.Instance.CurServerTime)
                {
                    m_ActivityOpenTime.text = SystemTips.GetTipsContent(ETipsCode.LuckTreasure_TimeToStart) + CalOnlineTime(CountDownTime);
                }
                if (m_Data.CheckActivate(ServerTime.Instance.CurServerTime) && m_Data.GetEndTime() > ServerTime.Instance.CurServerTime)
                {
                    m_ActivityOpenTime.text = SystemTips.GetTipsContent(ETipsCode.LuckTreasure_TimeToEnd) + CalOnlineTime(CountDownTime);
                }
            }
            // Hides the label once the countdown reaches 0.
            m_ActivityOpenTime.gameObject.SetActive(CountDownTime > 0);
        }

        // The closed overlay also stops the buy-notice replay.
        if (!m_ActivityClose.activeSelf)
        {
            JudgeTime();
        }
    }

    /// <summary>
    /// m_NoMsgTime is the server time the replay timer counts from; hasReset turns true at the
    /// first replay, after which only replays move the timer.
    /// </summary>
    private DateTime m_NoMsgTime = DateTime.MinValue;
    private bool hasReset = false;

    private void JudgeTime()
    {
        var codeInfo = ActivityLogic.Instance.m_CodeBuyNtf;

        // Until the first replay, the timer follows the last key of the inner dictionaries; with
        // several entries the one enumerated last wins.
        if (codeInfo.Count > 0)
        {
            foreach (var item in codeInfo)
            {
                if (!hasReset)
                {
                    m_NoMsgTime = item.Value.Keys.Last();
                }
            }
        }

        var dic = ActivityLogic.Instance.m_CodeBuyNtf;
        if(dic.Count > 0)
        {
            // Example: with the timer at t, the first frame more than 60 seconds later replays,
            // and the timer restarts from that frame's server time.
            if ((ServerTime.Instance.CurServerTime - m_NoMsgTime).TotalMinutes > 1)
            {
                hasReset = true;
                m_NoMsgTime = ServerTime.Instance.CurServerTime;

                foreach (var item in dic)
                {
                    var devConf = ActivityLogic.Instance.GetActivityData().GetLuckTreasureConfsById(item.Key);
                    if (devConf != null)
                    {
                        if (devConf.IsRecommend == 1 && devConf.Type == (int) m_Type)
                        {
                            // Only the first stored notice of each entry is replayed.
                            m_RecommendItem.ShowMsg(item.Value.Values.First());
                        }
                        else
                        {
                            for (int i = 0; i < m_Elems.Count; i++)
                            {
                                // Pooled views must match the entry id and also belong to the
                                // current type.
                                if (item.Key == m_Elems[i].GetIndinaId() && devConf.Type == (int)m_Type)
                                {
                                    m_Elems[i].ShowMsg(item.Value.Values.First());
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Seconds left, clamped to 0. The setter takes a duration from now.
    /// </summary>
    public float CountDownTime
    {
        get
        {
            float time = m_RewDueTime - m_CurTime;
            if (time <= 0) time = 0;
            return time;
        }
        set
        {
            m_RewDueTime = Time.time + value;
            // Zeroing m_CurTime makes the next Update tick run at once; until that tick the getter
            // measures against 0.
            m_CurTime = 0;
        }
    }
    private string CalOnlineTime(float seconds)
    {
        // The cast applies to seconds before the division, so fractions are dropped: 3725.9 gives
        // 1 h, 2 min, 5 s, shown as 01:02:05; under an hour only mm:ss is shown, so 125 gives
        // 02:05.
        int hh = (int)seconds / (3600);
        int mm = ((int)seconds - hh * 3600) / 60;
        int ss = (int)seconds - hh * 3600 - mm * 60;
        if (hh <= 0)
        {
            return string.Format("{0:D2}:{1:D2}", mm, ss);
        }
        else
        {
            return string.Format("{0:D2}:{1:D2}:{2:D2}", hh, mm, ss);
        }

    }
    /// <summary>
    /// Hooks the common detail, operate, personal and wish panels onto this window before it shows;
    /// AlreadyHide releases them.
    /// </summary>
    protected override void ReadyToShow(object uiData)
    {
        CommonUI.Instance.ItemDetailView.AttachTo(transform, false);
        CommonUI.Instance.OperatePanel.RegisterAttach(transform);
        CommonUI.Instance.PersonalBoard.RegisterAttach(transform);
        CommonUI.Instance.WishView.RegisterAttach(UICanvas.transform);
    }

    protected override void PrepareToShow(object uiData)
    {
        // Pending rewards are shown once, and the list is replaced with an empty one so they are
        // not shown again on the next open.
        if(ActivityLogic.Instance.m_LuckTreasureRewardList != null && ActivityLogic.Instance.m_LuckTreasureRewardList.Count != 0)
        {
            m_GetRewardBox.ShowBox(ActivityLogic.Instance.m_LuckTreasureRewardList);
            ActivityLogic.Instance.m_LuckTreasureRewardList = new List<ItemAddInfo>();
        }
        // Any uiData other than a PlayerIndianaListNtf leaves the entries and tabs as they were.
        PlayerIndianaListNtf netmsg = uiData as PlayerIndianaListNtf;
        if (netmsg != null)
        {
            m_ActivityClose.SetActive(netmsg.IsClosed);
            m_ItemDic = netmsg.IndianaList;
            // Opens on the one-draw tab, with the same sprite and toggle images that
            // OnClickOneIndiana sets.
            m_Toggles[0].isOn = true;
            m_Toggles[1].isOn = false;
            m_AdImgs.sprite = m_AdSprites[0];
            m_OneToggleImg.SetActive(false);
            m_TenToggleImg.SetActive(true);
            RefreshUI(EIndianaType.OneIndiana);
        }
    }
    protected override void AlreadyHide()
    {
        CommonUI.Instance.ItemDetailView.Free();
        CommonUI.Instance.OperatePanel.UnRegisterAttach(UICanvas.transform);
        CommonUI.Instance.PersonalBoard.UnRegisterAttach(UICanvas.transform);
        CommonUI.Instance.WishView.UnRegisterAttach(UICanvas.transform);
    }
    protected override void OnDoDisable()
    {
        // Must detach exactly the handlers OnDoEnable attaches, so a change to one list needs the
        // same change to the other.
        DetachUIMsgProcessor((ushort)ProtoID.CMD_PLAYER_INDIANA_ITEM_UPDATE);
        DetachUIMsgProcessor((ushort)ProtoID.CMD_PLAYER_INDIANA_RESULT_QUERY_RSP);
        DetachUIMsgProcessor((ushort)ProtoID.CMD_PLAYER_INDIANA_RESULT_RECORD_RSP);
        DetachUIMsgProcessor((ushort)ProtoID.CMD_PLAYER_INDIANA_CLOSE_NTF);
        DetachUIMsgProcessor((ushort)ProtoID.CMD_PLAYER_INDIANA_LIST_NTF);
        DetachUIMsgProcessor((ushort)ProtoID.CMD_PLAYER_INDIANA_OPEN_REWARD_NTF);
        DetachUIMsgProcessor((ushort)ProtoID.CMD_PLAYER_ACTIVITY_LIST_STATE_NTF);
        DetachUIMsgProcessor((ushort)ProtoID.CMD_PLAYER_INDIANA_CODE_BUY_NTF);
        EventManager.RemoveU2UEventListener<bool>("U2U_ItemTipsEnabled", HandleItemTipsEnabled);
    }

    protected override void OnDoEnable()
    {
        AttachUIMsgProcessor((ushort)ProtoID.CMD_PLAYER_INDIANA_ITEM_UPDATE, OnHandleItemUpdate);
        AttachUIMsgProcessor((ushort)ProtoID.CMD_PLAYER_INDIANA_RESULT_QUERY_RSP, OnHandleIndianaResultQueryRsp);
        AttachUIMsgProcessor((ushort)ProtoID.CMD_PLAYER_INDIANA_RESULT_RECORD_RSP, OnHandleIndianaRecordRsp);
        AttachUIMsgProcessor((ushort)ProtoID.CMD_PLAYER_INDIANA_CLOSE_NTF, OnHandleIndianaCloseNtf);
        AttachUIMsgProcessor((ushort)ProtoID.CMD_PLAYER_INDIANA_LIST_NTF, OnHandleIndianaListNtf);
        AttachUIMsgProcessor((ushort)ProtoID.CMD_PLAYER_INDIANA_OPEN_REWARD_NTF, OnHandleOpenRewardNtf);
        AttachUIMsgProcessor((ushort)ProtoID.CMD_PLAYER_ACTIVITY_LIST_STATE_NTF, OnHandleRefreshStatusNtf);
        AttachUIMsgProcessor((ushort)ProtoID.CMD_PLAYER_INDIANA_CODE_BUY_NTF, OnHandleIndianaCodeBuyNtf);
        EventManager.AddU2UEventListener<bool>("U2U_ItemTipsEnabled", HandleItemTipsEnabled);
    }

    private void HandleItemTipsEnabled(bool flag)
    {
        // Turns the reward box effect off while item tips are shown and back on when they close.
        m_GetRewardBox.SetEffect(!flag);
    }

    private void OnHandleIndianaCodeBuyNtf(Protocol netmsg)
    {
        // Routes a purchase notice to the recommended slot if the entry is recommended and of the
        // current type; otherwise to every pooled view with that entry id, whatever its type.
        var body = netmsg.GetBody() as IndianaCodeBuyNtf;
        if (body != null)
        {
            var devConf = ActivityLogic.Instance.GetActivityData().GetLuckTreasureConfsById(body.EntryId);
            if (devConf != null)
            {
                if (devConf.IsRecommend == 1 && devConf.Type == (int)m_Type)
                {
                    m_RecommendItem.ShowMsg(body);
                }
                else
                {
                    for (int i = 0; i < m_Elems.Count; i++)
                    {
                        if (m_Elems[i].GetIndinaId() == devConf.Id)
                        {
                            m_Elems[i].ShowMsg(body);
                        }
                    }
                }
            }
        }
    }

    private void OnHandleRefreshStatusNtf(Protocol netmsg)
    {
        // All pooled views are refreshed, hidden ones included.
        m_RecommendItem.RefreshBtnStatus();
        for (int i = 0; i < m_Elems.Count; i++)
        {
            m_Elems[i].RefreshBtnStatus();
        }
    }

    private void OnHandleOpenRewardNtf(Protocol netmsg)
    {
        // The body's contents are not read; the box shows the reward list held by ActivityLogic
        // and is not reopened while it is already visible.
        var body = netmsg.GetBody() as IndianaOpenRewardNtf;
        if (body != null)
        {
            if (!m_GetRewardBox.gameObject.activeSelf)
            {
                OnOpenReward();
            }
        }
    }

    private void OnOpenReward()
    {
        m_GetRewardBox.ShowBox(ActivityLogic.Instance.m_LuckTreasureRewardList);
    }

    private void OnHandleIndianaListNtf(Protocol netmsg)
    {
        var body = netmsg.GetBody() as PlayerIndianaListNtf;
        if(body != null)
        {
            // Only the data is replaced; views are rebuilt on the next RefreshUI, such as a tab
            // click.
            m_ItemDic = body.IndianaList;
        }
    }

    void OnHandleIndianaCloseNtf(Protocol netmsg)
    {
        // Showing the overlay also stops JudgeTime, which Update only calls while the overlay is
        // inactive.
        m_ActivityClose.SetActive(true);
        m_RecommendItem.RefreshCloseBtn();
        for(int i = 0; i < m_Elems.Count; i++)
        {
            m_Elems[i].RefreshCloseBtn();
        }
    }

    void OnHandleIndianaRecordRsp(Protocol netmsg)
    {
        var body = netmsg.GetBody() as PlayerMyIndianaRecordRsp;
        if (body != null)
        {
            // A nonzero errorId shows nothing; this is the response that OnClickOpenRewardMsg
            // waits for.
            if(body.errorId == 0)
            {
                m_RewardMsgView.ShowView(body);
            }
        }
    }

    void RefreshItem(IndianaItem item)
    {
        // Routes an updated entry as buy notices are routed: a recommended entry of the current
        // type to m_RecommendItem, others to pooled views by id.
        var devConf= ActivityLogic.Instance.GetActivityData().GetLuckTreasureConfsById(item.entryId);
        if(devConf.IsRecommend == 1 && devConf.Type == (int)m_Type)
        {
            m_RecommendItem.RefreshItem(item);
        }
        else
        {
            for (int i = 0; i < m_Elems.Count; i++)
            {
                if(m_Elems[i].GetIndinaId() == item.entryId)
                {
                    m_Elems[i].RefreshItem(item);
                }
            }
        }
    }

    void RefreshUI(EIndianaType type)
    {
        // If several recommended entries match the type, the last one enumerated ends up in
        // m_RecommendItem. Pooled slots are shown only if bound and of the selected type.
        m_Type = type;
        foreach (var item in m_ItemDic)
        {
            var entryConf = ActivityLogic.Instance.GetActivityData().GetLuckTreasureConfsById(item.Value.entryId);
            if (entryConf != null && entryConf.Type == (int)type && entryConf.IsRecommend == 1)
            {
                m_RecommendItem.Init(item.Value, this);
            }
        }

        CheckCreateRewardItems(m_ItemDic);
        for (int i = 0; i < m_Elems.Count; i++)
        {
            m_Elems[i].gameObject.SetActive(i < m_BoundCount && m_Elems[i].GetIndianaType() == type);
        }
    }

    void OnHandleIndianaResultQueryRsp(Protocol netmsg)
    {
        var body = netmsg.GetBody() as PlayerIndianaResultQueryRsp;
        if (body != null)
        {
            if(body.errorId == 0)
            {
                // A nonzero winner id moves that player to the front: the new dictionary is filled
                // winner first, so the winner is enumerated first. The winner must be in
                // playerList and the entry in m_ItemDic, since the indexers throw otherwise. The
                // winner is also removed from the received list.
                if(body.RewardRoleId != 0)
                {
                    // 找到中奖的玩家，插入第一位
                    Dictionary<ulong, IndianaPlayer> dic = new Dictionary<ulong, IndianaPlayer>();
                    dic.Add(body.RewardRoleId, body.playerList[body.RewardRoleId]);
                    body.playerList.Remove(body.RewardRoleId);
                    foreach(var item in body.playerList)
                    {
                        dic.Add(item.Key, item.Value);
                    }
                    m_InvolvedPlayerView.ShowView(m_ItemDic[body.entryId], dic, this, true, body.RewardCode, body.Turn);
                }
                else
                {
                    m_InvolvedPlayerView.ShowView(m_ItemDic[body.entryId], body.playerList, this, false, body.RewardCode, body.Turn);
                }
            }
        }
    }

    void OnHandleItemUpdate(Protocol netmsg)
    {
        IndianaItemUpdate body = netmsg.GetBody() as IndianaItemUpdate;
        if (body != null)
        {
            // Adds or overwrites the entry before refreshing its view.
            m_ItemDic[body.item.entryId] = body.item;
            RefreshItem(body.item);
        }
    }

    /// <summary>
    /// Grows the pool to the full entry count, including recommended ones. Only non-recommended
    /// entries are bound, in dictionary order; RefreshUI shows only bound slots, filtered by type.
    /// </summary>
    private void CheckCreateRewardItems(Dictionary<int, IndianaItem> dic)
    {
        // Example: 5 entries with 1 recommended and a pool of 3: two views are created, 4 are
        // bound, m_BoundCount becomes 4, and the fifth slot is left for RefreshUI to hide.
        if (m_Elems.Count > dic.Count)
        {
            for (int i = dic.Count; i < m_Elems.Count; i++)
            {
                m_Elems[i].gameObject.SetActive(false);
            }
        }
        else
        {
            int count = m_Elems.Count;
            for (int i = 0; i < dic.Count; i++)
            {
                if (i < count)
                {
                    m_Elems[i].gameObject.SetActive(true);
                }
                else
                {
                    // 新增Item
                    var g = Instantiate(m_TreasureItem);
                    m_Elems.Add(g.GetComponent<TreasureItem>());
                    var trans = g.gameObject.transform;
                    trans.SetParent(m_ItemLayout);
                    trans.localPosition = Vector3.zero;
                    trans.localScale = Vector3.one;
                }
            }
        }
        int j = 0;
        foreach (var item in dic)
        {
            var entryConf = ActivityLogic.Instance.GetActivityData().GetLuckTreasureConfsById(item.Value.entryId);
            // Entries without config are skipped like recommended ones, so j counts only bound
            // slots.
            if (entryConf != null && entryConf.IsRecommend != 1)
            {
                TreasureItem treasureItem = m_Elems[j++];
                treasureItem.Init(item.Value, this);
            }
        }
        m_BoundCount = j;
    }

    public void OnScrollContentValueChanged(Vector2 vec)
    {
        // Each scroll event starts a new coroutine.
        StartCoroutine(CheckHighlightEffect());
    }

    public void OnSelectedItem(int entryId)
    {
        // Clears every selection, then selects the recommended slot if the config is recommended,
        // otherwise each pooled view with that id; an unknown id leaves nothing selected.
        m_RecommendItem.OnSelected(false);
        for (int i = 0; i < m_Elems.Count; i++)
        {
            m_Elems[i].OnSelected(false);
        }
        PlayerActivityStatus activityStatus = ActivityLogic.Instance.GetActivityData().GetActivityStatusByType(StaticData.ACTIVITY_TYPE.Indiana);
        var entryConf = ActivityLogic.Instance.GetActivityData().GetLuckTreasureConfsById(entryId);
        if (entryConf != null)
        {
            if (entryConf.IsRecommend == 1)
            {
                m_RecommendItem.OnSelected(true);
            }
            else
            {
                for (int i = 0; i < m_Elems.Count; i++)
                {
                    if (m_Elems[i].GetIndinaId() == entryId)
                    {
                        m_Elems[i].OnSelected(true);
                    }
                }
            }
        }
    }

    IEnumerator CheckHighlightEffect()
    {
        // Waits one frame so the layout has moved before positions are read.
        yield return null;
        if (m_Elems != null)
        {
            GameObject highlight = m_Elems[SignInData.Instance.SignInRecords.Count].AttachHighlight();
            float maskTopY = -m_ItemLayout.rect.yMin;
            float effectTopY = m_ItemLayout.parent.worldToLocalMatrix.MultiplyPoint(highlight.transform.parent.parent.position).y; //未调用这个函数时ItemLayout并没有更新位置信息
            // The effect is hidden when its top plus half of 84 units lies above the mask top,
            // both in the parent's local space.
            if (maskTopY < effectTopY + (84 / 2f))
            {
                highlight.SetActive(false);
            }
            else
            {
                highlight.SetActive(true);
            }
        }

        yield break;
    }

    private void BackToTop()
    {
        RectTransform layoutRect = m_ItemLayout.GetComponent<RectTransform>();
        // Scrolls the list back to the top by zeroing the layout's y and keeping x.
        layoutRect.anchoredPosition3D = new Vector3(layoutRect.anchoredPosition3D.x, 0, 0);
    }

    #region UI事件
    public void OnClickOneIndiana(Toggle toggle)
    {
        // Ignores the toggle turning off and events while the window is inactive.
        if (toggle.isOn && gameObject.activeSelf)
        {
            m_AdImgs.sprite = m_AdSprites[0];
            m_OneToggleImg.SetActive(false);
            m_TenToggleImg.SetActive(true);
            RefreshUI(EIndianaType.OneIndiana);
            BackToTop();
        }

    }
    public void OnClickTenIndiana(Toggle toggle)
    {
        if (toggle.isOn && gameObject.activeSelf)
        {
            m_AdImgs.sprite = m_AdSprites[1];
            m_OneToggleImg.SetActive(true);
            m_TenToggleImg.SetActive(false);
            RefreshUI(EIndianaType.TenIndiana);
            BackToTop();
        }
    }
    //关闭物品选中效果
    public void OnClickBuyBtn(int entryId)
    {
        m_RecommendItem.OnSelected(false);
        for(int i = 0; i < m_Elems.Count; i++)
        {
            m_Elems[i].OnSelected(false);
        }
        m_BuyViewView.ShowView(entryId);
    }
    #endregion
    public void OnClickOpenRewardMsg()
    {
        PlayerMyIndianaRecordReq netmsg = new PlayerMyIndianaRecordReq();
        // OnHandleIndianaRecordRsp shows the result when the response arrives.
        ClientNet.SendMessage(netmsg);
        CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_PLAYER_INDIANA_RESULT_RECORD_RSP);
    }
    public void OnClickDescTip()
    {
        SystemIntro.ShowView(SystemTips.GetIntroContent("LuckTreasure_PlayTips"));
    }

    public void OnExit()
    {
        // Tells the server the window closed before switching to the world UI.
        IndianaClientCloseUI netmsg = new IndianaClientCloseUI();
        ClientNet.SendMessage(netmsg);
        UIManager.ShowUISync(EWndID.UI_World, null, WndID);
    }
}

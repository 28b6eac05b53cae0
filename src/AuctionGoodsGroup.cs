/*
 * Builds the toggle list of auction goods for one auction type and tracks which activity the
 * server has open. Refresh parks the current entries, creates one per config from the pool or the
 * prefab, scrolls to the top and switches on the toggle for the requested config, so that entry
 * can report the selection through SelectGoods. SelectGoods sends a close request for the previous
 * activity and an open request for the new one, choosing dark or normal auction messages by
 * m_CurAuctionType, and passes the config to AuctionControl. DeleteItem either closes the window,
 * when the open activity ends, or removes and renumbers entries.
 */
using Protocols;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class AuctionGoodsGroup : MonoBehaviour
{
    #region Data

    [SerializeField]
    private GameObject m_AuctionGoodsPreb;

    [SerializeField]
    private Transform m_GoodsParent;

    [SerializeField]
    private ToggleGroup m_ToggleGroup;


    [SerializeField]
    private AuctionControl m_Control;

    [SerializeField]
    private Transform m_UnActivityRoot;

    private StaticData.AUCTION_TYPE m_CurAuctionType;

    /// <summary>
    /// Shown entries in display order; entry i shows number i + 1.
    /// </summary>
    private List<AuctionGoods> m_GoodsList = new List<AuctionGoods>();

    private List<AuctionGoods> m_UnActiveList = new List<AuctionGoods>();

    /// <summary>
    /// Activity id that is currently open; -1 means none.
    /// </summary>
    private int m_CurId = -1;
    #endregion Data
    #region Public Interface

    public int SelectActivityId
    {
        get { return m_CurId; }
    }

    /// <summary>
    /// Pooled entries are taken from the front. Only new instances join m_ToggleGroup, so that
    /// turning one toggle on turns the others off.
    /// </summary>
    private void CreateItem(StaticData.AuctionConf conf,int index)
    {
        AuctionGoods item;
        if (m_UnActiveList.Count > 0)
        {
            item = m_UnActiveList[0];
            m_UnActiveList.RemoveAt(0);
            item.transform.SetParent(m_GoodsParent);
        }
        else
        {
            var obj = Instantiate(m_AuctionGoodsPreb);
            obj.transform.SetParent(m_GoodsParent);
            var rect = obj.GetComponent<RectTransform>();
            if (rect != null)
            {
                GlobalFunc.InitialRectTransform(rect);
            }
            item = obj.GetComponent<AuctionGoods>();
            var toggle = obj.GetComponent<Toggle>();
            toggle.group = m_ToggleGroup;
        }
        if (item != null)
        {
            m_GoodsList.Add(item);
            item.Init(index, conf, this);
            item.SetViewVisble(true);
        }
    }

    public void Refresh(StaticData.AUCTION_TYPE auctionType,List<StaticData.AuctionConf> confList,StaticData.AuctionConf conf)
    {
        // A null or empty list changes nothing, leaving the previous entries and auction type in
        // place.
        if (confList == null || confList.Count <= 0)
            return;
        m_CurAuctionType = auctionType;
        // Resets m_CurId to -1, so the first selection after a refresh is compared with -1 rather
        // than with the old activity.
        HideAllToggleItems();
        for (int i = 0; i < confList.Count; i++)
        {
            CreateItem(confList[i], i);
        }
        BackToTop();
        int index = 0;
        // An absent or unknown config selects the first entry: IndexOf gives -1, which becomes 0.
        // A config at position 2 turns on the third toggle.
        if (conf != null)
        {
            index = confList.IndexOf(conf);
            if (index < 0)
                index = 0;
        }
        var curToggle = m_GoodsList[index].gameObject.GetComponent<Toggle>();
        if (curToggle != null)
            curToggle.isOn = true;

    }

    public void DeleteItem(int activityId)
    {
        // If the activity that ends is the open one, the player is told and the whole window
        // closes instead of the entry being removed.
        if (activityId == m_CurId)
        {
            CommonUI.Instance.TipsBox.ShowOKTipsBox(new TipsBoxContent(SystemTips.GetTipsContent("Auction_TheActivityHasClosed"), string.Empty), null, false);
            m_Control.OnClickClose();
        }
        else
        {
            for (int i = 0; i < m_GoodsList.Count; i++)
            {
                // Only the first matching entry is parked and hidden.
                if (m_GoodsList[i].ActivityId == activityId)
                {
                    var goods = m_GoodsList[i];
                    m_UnActiveList.Add(goods);
                    goods.transform.SetParent(m_UnActivityRoot);
                    m_GoodsList.Remove(goods);
                    goods.SetViewVisble(false);
                    break;
                }
            }
            // Renumbers from 1: deleting the second of three entries makes the third show 2.
            for (int i = 0; i < m_GoodsList.Count; i++)
            {
                m_GoodsList[i].Number = i + 1;
            }
        }
    }

    public void SelectGoods(StaticData.AuctionConf conf)
    {
        // Reselecting the open activity sends nothing.
        if (m_CurId != conf.ActivityId)
        {
            // The close request carries m_CurId as it stands, which is -1 right after a refresh.
            // Types other than the two named ones send no close request.
            if (m_CurAuctionType == StaticData.AUCTION_TYPE.AUCTION_DARK)
            {
                ActivityDarkAuctionCloseUIReq req = new ActivityDarkAuctionCloseUIReq();
                req.activityId = m_CurId;
                ClientNet.SendMessage(req);
            }
            else if(m_CurAuctionType == StaticData.AUCTION_TYPE.AUCTION)
            {
                ActivityAuctionCloseUIReq req = new ActivityAuctionCloseUIReq();
                req.activityId = m_CurId;
                ClientNet.SendMessage(req);
            }
            m_CurId = conf.ActivityId;
            m_Control.ChangeCurConfig(conf);
            // This test has an else, so every type other than AUCTION sends the dark auction open
            // request, then waits for the matching response id.
            if (m_CurAuctionType == StaticData.AUCTION_TYPE.AUCTION)
            {
                ActivityAuctionOpenUIReq req = new ActivityAuctionOpenUIReq();
                req.activityId = conf.ActivityId;
                ClientNet.SendMessage(req);
                CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_PLAYER_ACTIVITY_AUCTION_OPEN_UI_RSP);
            }
            else
            {
                ActivityDarkAuctionOpenUIReq req = new ActivityDarkAuctionOpenUIReq();
                req.activityId = conf.ActivityId;
                ClientNet.SendMessage(req);
                CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_PLAYER_ACTIVITY_DARK_AUCTION_OPEN_UI_RSP);
            }
        }
    }

    private void HideAllToggleItems()
    {
        m_CurId = -1;
        m_UnActiveList.AddRange(m_GoodsList);
        for (int i = 0; i < m_GoodsList.Count; i++)
        {
             // Hiding also clears each toggle, so no parked entry keeps its selection.
             m_GoodsList[i].SetViewVisble(false);
             m_GoodsList[i].transform.SetParent(m_UnActivityRoot);
        }
        m_GoodsList.Clear();
    }

    private void BackToTop()
    {
        var rect = m_GoodsParent.GetComponent<RectTransform>();
        // Sets the content's y back to 0 and keeps x, which scrolls the list to the top.
        rect.anchoredPosition3D = new Vector3(rect.anchoredPosition3D.x, 0, 0);
    }
    #endregion
}

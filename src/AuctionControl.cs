/*
 * The auction window. ReadyToShow picks the auction type from the shown activity's type, gathers
 * every AuctionConf whose activity has that type and is not closed, and hands them to the goods
 * group with the lot to select. While enabled, each activity-list notice removes lots whose
 * activity has since closed. Closing sends the close request that matches the auction type, then
 * hides the window.
 */
using System.Collections.Generic;
using Protocols;
using StaticData;
using UnityEngine;

/// <summary>
/// The auction window: the lots of the shown activity's auction type that the activity list holds,
/// and the screen of the picked lot. A lot whose activity closes leaves the list.
/// </summary>
public class AuctionControl : UIWindow
{
    [SerializeField]
    private AuctionGoodsGroup m_GoodsGroup;
    [SerializeField]
    private AuctionView m_AuctionView;

    private AUCTION_TYPE m_AuctionType;
    private List<AuctionConf> m_Confs = new List<AuctionConf>();

    private void Awake()
    {
        // The lot template is a prefab: hidden, and each lot made from it links its own parts.
        GameObject goodsPreb = m_GoodsGroup.transform.Find("m_AuctionGoodsPreb").gameObject;
        goodsPreb.SetActive(false);
        goodsPreb.AddComponent<AuctionGoodsLink>();
        // The friend view starts hidden, even when its object is inactive, because the search
        // includes inactive children.
        m_AuctionView.GetComponentInChildren<AuctionFriendView>(true).HideView();
    }

    protected override void OnDoEnable()
    {
        EventManager.AddL2UEventListener("L2U_Activity_PlayerActivityListStateNtf", OnActivityListStateNtf);
    }

    protected override void OnDoDisable()
    {
        EventManager.RemoveL2UEventListener("L2U_Activity_PlayerActivityListStateNtf", OnActivityListStateNtf);
    }

    protected override void ReadyToShow(object uiData)
    {
        AuctionShowInfo info = (AuctionShowInfo)uiData;
        ActivityData data = ActivityLogic.Instance.GetActivityData();
        ACTIVITY_TYPE type = data.GetActivityTypeById(info.toShowActivityId);
        // Any activity type other than AuctionDark is treated as an ordinary auction.
        m_AuctionType = type == ACTIVITY_TYPE.AuctionDark ? AUCTION_TYPE.AUCTION_DARK : AUCTION_TYPE.AUCTION;
        // Cleared first so that showing the window again does not duplicate lots.
        m_Confs.Clear();
        foreach (AuctionConf conf in StaticDataVisitor.Instance.GetDataEnumerator<AuctionConf>())
        {
            if (data.GetActivityTypeById(conf.ActivityId) == type && !ActivityLogic.Instance.IsActivityClose(data.GetActivityStatusById(conf.ActivityId)))
            {
                m_Confs.Add(conf);
            }
        }
        // The lot to select is looked up by using toShowActivityId as the AuctionConf id.
        m_GoodsGroup.Refresh(m_AuctionType, m_Confs, StaticDataVisitor.Instance.GetDataById<AuctionConf>(info.toShowActivityId));
    }

    public void ChangeCurConfig(AuctionConf conf)
    {
        m_AuctionView.ShowView(conf);
    }

    public void OnClickClose()
    {
        // The close request type follows the auction type chosen in ReadyToShow, and it names the
        // lot selected at that moment.
        if (m_AuctionType == AUCTION_TYPE.AUCTION_DARK)
        {
            ClientNet.SendMessage(new ActivityDarkAuctionCloseUIReq { activityId = m_GoodsGroup.SelectActivityId });
        }
        else
        {
            ClientNet.SendMessage(new ActivityAuctionCloseUIReq { activityId = m_GoodsGroup.SelectActivityId });
        }
        UIManager.HideUI(EWndID.UI_Auction);
    }

    private void OnActivityListStateNtf()
    {
        // Iterates over a copy so that removing items from m_Confs does not break the loop.
        foreach (AuctionConf conf in m_Confs.ToArray())
        {
            if (ActivityLogic.Instance.IsActivityClose(ActivityLogic.Instance.GetActivityData().GetActivityStatusById(conf.ActivityId)))
            {
                m_Confs.Remove(conf);
                m_GoodsGroup.DeleteItem(conf.ActivityId);
            }
        }
    }
}

/*
 * Builds the total-online-gift activity page. It fills the header from the activity's static data,
 * creates one OnlinePackageElem row per gift config and a strip of preview items, then keeps the
 * rows in step with the player's status data. Setup runs once per instance behind the init flag,
 * while the status refresh at the end of InitUI runs on every call. While enabled, the page
 * listens for status notices, claim responses and attribute changes, and a claim response marks
 * the matching row so its next claimed refresh animates. RefreshTip picks a VIP hint and remembers
 * which VIP page the tip button should open.
 */
using System.Collections.Generic;
using lorronor;
using Protocols;
using StaticData;
using UnityEngine;
using UnityEngine.UI;
using Utils;

public class ActivityOnlinePackage : ActivityDetailBase
{
    #region 成员

    [SerializeField]
    private Text m_ActivityTime;
    [SerializeField]
    private Text m_Discription;

    [SerializeField]
    private GameObject m_ActivityElementPre;
    [SerializeField]
    private GameObject m_ActivityElemGroup;

    [SerializeField]
    private GameObject m_DisplayItemGroup;
    [SerializeField]
    private GameObject m_DisplayItemPre;

    //提示
    [SerializeField]
    private Text m_TipText;
    [SerializeField]
    private GameObject m_TipObj;
    /// <summary>
    /// VIP page chosen by RefreshTip and read by OnClickTipBtn; it keeps its last value when
    /// neither tip case applies.
    /// </summary>
    private EVipUIActionType actionId;

    /// <summary>
    /// Rows in creation order; index i is paired with TargetStatus[i] and target id i + 1, so the
    /// enumeration order of the gift dictionary must line up with the target ids.
    /// </summary>
    List<OnlinePackageElem> m_Elems = new List<OnlinePackageElem>();
    /// <summary>
    /// Preview items under m_DisplayItemGroup, added VIP first, then luxury, then common, which is
    /// also their sibling order.
    /// </summary>
    List<OnlinePackageItem> m_ElemItems = new List<OnlinePackageItem>();

    #endregion

    public override void InitUI()
    {
        TotalOnlineGiftData data = ActivityLogic.Instance.GetActivityData().TotalOnlineGiftData;
        // Only the first call builds children; later calls skip to the status refresh, so running
        // this block again would duplicate rows and previews.
        if (!m_HasInitUI)
        {
            m_HasInitUI = true;
            StaticData.ActivityStaticData activityData = ActivityLogic.Instance.GetActivityData().GetActivityStaticDataById(m_ActivityId);
            m_Discription.text = activityData.Description;
            m_ActivityTime.text = activityData.BeginTime + " - " + activityData.EndTime;
            Dictionary<int, TotalOnlineGiftConf> onlineDic = ActivityLogic.Instance.GetActivityData().TotalOnlineGiftData.TotalOnlineGiftDataDic;
            foreach (KeyValuePair<int, StaticData.TotalOnlineGiftConf> item in onlineDic)
            {
                GameObject temp = Instantiate(m_ActivityElementPre);
                OnlinePackageElem elem = temp.GetComponent<OnlinePackageElem>();
                m_Elems.Add(elem);
                elem.InitUI(item.Value);
                Transform tran = temp.transform;
                tran.SetParent(m_ActivityElemGroup.transform);
                tran.localPosition = Vector3.zero;
                tran.localScale = Vector3.one;
            }

            List<Protocols.GameItemBase> vipItemBaseList = data.VipItemBaseList;
            List<Protocols.GameItemBase> luxItemBaseList = data.LuxuryItemBaseList;
            List<Protocols.GameItemBase> commonItemBaseList = data.CommonItemBaseList;
            if (vipItemBaseList != null)
            {
                for (int i = 0; i < vipItemBaseList.Count; i++)
                {
                    GameObject temp = Instantiate(m_DisplayItemPre);
                    OnlinePackageItem elem = temp.GetComponent<OnlinePackageItem>();
                    m_ElemItems.Add(elem);
                    // Display mode with the VIP background; the luxury and common previews below
                    // use the other background and differ only in their tag.
                    elem.Init(true, true, false);
                    elem.ReceiveAward(vipItemBaseList[i], EOnlineGiftItemType.GiftVip);
                    Transform tran = temp.transform;
                    tran.SetParent(m_DisplayItemGroup.transform);
                    tran.localPosition = Vector3.zero;
                    tran.localScale = Vector3.one;
                }
            }
            if (luxItemBaseList != null)
            {
                for (int i = 0; i < luxItemBaseList.Count; i++)
                {
                    GameObject temp = Instantiate(m_DisplayItemPre);
                    OnlinePackageItem elem = temp.GetComponent<OnlinePackageItem>();
                    m_ElemItems.Add(elem);
                    elem.Init(false, true, false);
                    elem.ReceiveAward(luxItemBaseList[i], EOnlineGiftItemType.GiftLuxury);
                    Transform tran = temp.transform;
                    tran.SetParent(m_DisplayItemGroup.transform);
                    tran.localPosition = Vector3.zero;
                    tran.localScale = Vector3.one;
                }
            }
            if (commonItemBaseList != null)
            {
                for (int i = 0; i < commonItemBaseList.Count; i++)
                {
                    GameObject temp = Instantiate(m_DisplayItemPre);
                    OnlinePackageItem elem = temp.GetComponent<OnlinePackageItem>();
                    m_ElemItems.Add(elem);
                    elem.Init(false, true, false);
                    elem.ReceiveAward(commonItemBaseList[i], EOnlineGiftItemType.GiftCommon);
                    Transform tran = temp.transform;
                    tran.SetParent(m_DisplayItemGroup.transform);
                    tran.localPosition = Vector3.zero;
                    tran.localScale = Vector3.one;
                }
            }
        }

        // Same status refresh as the notice handler; statuses beyond the row count are ignored,
        // e.g. 6 statuses with 5 rows refresh rows 0 to 4.
        if (data.TargetStatus != null)
        {
            for (int i = 0; i < data.TargetStatus.Count; i++)
            {
                if (i < m_Elems.Count)
                {
                    // The third argument is true only for the row whose target id equals
                    // CountdownTargetId, which lets that row run its countdown.
                    m_Elems[i].RefreshUI(data.TargetStatus[i], data.GetItemIdListByTargetId(i + 1), ((i + 1) == data.CountdownTargetId));
                }
            }
        }
    }

    private void RefreshTip()
    {
        // Hidden first, so a player who is VIP level 3 or above with FuluStar active sees no tip.
        m_TipObj.SetActive(false);
        // Example: a VIP at level 2 gets the recharge tip, and the fairy check is not reached.
        if (!GamePlayer.MainPlayer.PlayerAttr.AttrData.IsVip || GamePlayer.MainPlayer.PlayerAttr.AttrData.VipLevel < 3)//未开通VIP或未达到相应Vip等级
        {
            m_TipObj.SetActive(true);
            actionId = EVipUIActionType.Recharge;
            m_TipText.text = SystemTips.GetTipsContent("Activity_NotVIP3");
            return;
        }
        else if (GamePlayer.MainPlayer.PlayerAttr.AttrData.VipFairy != (byte)EVipSpecialFairy.FuluStar)//未开启副本3倍仙力
        {
            m_TipObj.SetActive(true);
            actionId = EVipUIActionType.VipFairy;
            m_TipText.text = SystemTips.GetTipsContent("Activity_NotFuluStar");
        }
    }

    void OnEnable()
    {
        // Each listener added here is removed in OnDisable with the same name and handler; the two
        // lists must change together.
        EventManager.AddL2UEventListener("L2U_PlayerActivityTotalOnlineGiftStateNtf", HandleActivityTotalOnlineGiftStateNtf);
        //领取奖励成功之后调用
        EventManager.AddL2UEventListener<Protocols.PlayerActivityClaimRewardRsp>("L2U_PlayerActivityClaimRewardRsp", HandlePlayerActivityClaimRewardRsp);

        //仙术开关Rsp
        EventManager.AddL2UEventListener("L2U_PlayerAttr_ChangeAttrRsp", HandlePlayerAttrChangeAttrRsp);

        // The tip is recomputed every time the page becomes enabled, not only on an attribute
        // change.
        RefreshTip();
    }

    void OnDisable()
    {
        EventManager.RemoveL2UEventListener("L2U_PlayerActivityTotalOnlineGiftStateNtf", HandleActivityTotalOnlineGiftStateNtf);
        EventManager.RemoveL2UEventListener<Protocols.PlayerActivityClaimRewardRsp>("L2U_PlayerActivityClaimRewardRsp", HandlePlayerActivityClaimRewardRsp);
        EventManager.RemoveL2UEventListener("L2U_PlayerAttr_ChangeAttrRsp", HandlePlayerAttrChangeAttrRsp);
    }

    private void HandlePlayerAttrChangeAttrRsp()
    {
        RefreshTip();
    }

    void HandleActivityTotalOnlineGiftStateNtf()
    {
        TotalOnlineGiftData data = ActivityLogic.Instance.GetActivityData().TotalOnlineGiftData;
        for (int i = 0; i < data.TargetStatus.Count; i++)
        {
            if (i < m_Elems.Count)
            {
                m_Elems[i].RefreshUI(data.TargetStatus[i], data.GetItemIdListByTargetId(i+1), ((i + 1) == data.CountdownTargetId));
            }
        }
    }

    void HandlePlayerActivityClaimRewardRsp(Protocols.PlayerActivityClaimRewardRsp rsp)
    {
        // Only the first row with the claimed target id is flagged; that row consumes the flag on
        // its next refresh with claimed items.
        for (int i = 0; i < m_Elems.Count; i++)
        {
            if (m_Elems[i].TargetId == rsp.targetId)
            {
                m_Elems[i].SetNeedAnimation(true);
                break;
            }
        }
    }

    public void OnClickTipBtn()
    {
        // With the VIP system switched off, only the unavailable notice shows and the VIP settings
        // are left alone.
        if (!SystemOnOffData.IsOn(SystemOnOffType.Vip))
        {
            SystemOnOffData.NotAvailableTip();
            return;
        }
        // Both values are set before ShowUI so the VIP control opens on the remembered page.
        VipLogic.Instance.ShowAction = actionId;
        VipLogic.Instance.ShowFairyType = EVipSpecialFairy.FuluStar;
        UIWindow wnd = UIManager.uimanager.GetUIWnd(EWndID.UI_ActivityCenter);
        CommonUI.Instance.VipControl.ShowUI(wnd.transform, null, true);
    }
}

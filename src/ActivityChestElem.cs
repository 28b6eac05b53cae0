using Protocols;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A chest row of the discount gift package: its chest's items, and a claim button that is open
/// while the chest is completed; also the page and activity it belongs to.
/// </summary>
public class ActivityChestElem : MonoBehaviour
{
    [SerializeField]
    private GameObject m_RewardItemPrefab;
    [SerializeField]
    private RectTransform m_ItemContainer;
    [SerializeField]
    private Button m_ReceiveBtn;
    [SerializeField]
    private Text m_ReceiveBtnTxt;

    private ActivityContent m_ActivityContent;
    private int m_ActivityId;
    private DiscountGiftPackageTarget m_Target;

    public void SetNeedFactor(ActivityContent content, int activityId)
    {
        m_ActivityContent = content;
        m_ActivityId = activityId;
    }

    public void Refresh(DiscountGiftPackageTarget target)
    {
        m_Target = target;
        name = "Chest" + target.targetId;
        foreach (Transform child in m_ItemContainer)
        {
            Destroy(child.gameObject);
        }
        foreach (ActivityClaimedItem item in target.items)
        {
            GameObject itemObj = Instantiate(m_RewardItemPrefab);
            itemObj.transform.SetParent(m_ItemContainer);
            itemObj.GetComponent<ActivityRewardItem>().InitItem(new CommonItemInfo { ItemId = item.itemId, Count = item.itemCount, LeftTime = item.itemDuration }, false);
        }
        m_ReceiveBtn.interactable = target.status == ACTIVITY_TARGET_STATUS_TYPE.COMPLETED;
        m_ReceiveBtnTxt.text = SystemTips.GetTipsContent(target.status == ACTIVITY_TARGET_STATUS_TYPE.CLAIMED ? "All_HaveGet" : "All_Get");
    }

    // The claim button's; the state notice that follows refreshes the row.
    public void OnClickReceiveBtn()
    {
        ActivityLogic.Instance.SendPlayerGetOnlineRewardReq(m_ActivityId, m_Target.targetId);
        CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_PLAYER_ACTIVITY_DiscountGiftPackage_State_Ntf);
    }
}

/*
 * Drives one online-time target row: a countdown label, a claim button and two reward slots, one
 * common and one VIP. InitUI runs with the target's config and stores the target id. RefreshUI is
 * then called with the target's status, its claimed items and whether this row is the countdown
 * target, and it sets the button, labels and slots from them. Update ticks the countdown once per
 * second while it runs. The button sends a claim request, and a pending animation flag set from
 * outside is consumed by the next claimed refresh.
 */
using System.Collections.Generic;
using lorronor;
using Protocols;
using StaticData;
using UnityEngine;
using UnityEngine.UI;
using Utils;

public class OnlinePackageElem: MonoBehaviour
{
    [SerializeField]
    private Text m_CountDownTime;
    [SerializeField]
    private Text m_TimeText;//在线时间
    [SerializeField]
    private Button m_GetRewardButton;
    [SerializeField]
    private OnlinePackageItem m_CommonItem;
    [SerializeField]
    private OnlinePackageItem m_VipItem;
    //显示领取状态Text
    [SerializeField]
    private Text m_ButtonText;
    //按钮图片
    [SerializeField]
    private Image m_GetButtonImage;
    [SerializeField]
    private Sprite[] m_ButtonSprites;

    /// <summary>
    /// True only while this row is the countdown target and its status is not completed.
    /// </summary>
    private bool m_StartCountDown;
    /// <summary>
    /// Remaining seconds shown in the countdown, seeded from the shared data by RefreshUI.
    /// </summary>
    private float m_CurOnlineSeconds;
    /// <summary>
    /// Seconds accumulated since the last countdown tick.
    /// </summary>
    private float m_Time;
    private int m_TargetId;
    private bool m_NeedAnimation;
    public int TargetId { get { return m_TargetId; } }

    public void RefreshUI(Protocols.ACTIVITY_TARGET_STATUS_TYPE type, List<ActivityClaimedItem> list, bool isStartCountDown)
    {
        TotalOnlineGiftData data = ActivityLogic.Instance.GetActivityData().TotalOnlineGiftData;
        // Any other case stops the countdown, and the remaining seconds keep their last value.
        if (isStartCountDown && type == ACTIVITY_TARGET_STATUS_TYPE.NOTCOMPLETED)
        {
            this.m_CurOnlineSeconds = data.CurTotalOnlineGiftSeconds;
            m_StartCountDown = true;
        }
        else
        {
            m_StartCountDown = false;
        }

        // The VIP slot's fairy hint shows when the dictionary is null or lacks FuluStar.
        bool isActiveFairy = (VipLogic.Instance.VipFairyDic != null && VipLogic.Instance.VipFairyDic.ContainsKey(EVipSpecialFairy.FuluStar));
        m_VipItem.Init(true, false, isActiveFairy);
        m_CommonItem.Init(false, false, false);
        switch (type)
        {
            case ACTIVITY_TARGET_STATUS_TYPE.UNOPENED:
                m_GetRewardButton.interactable = false;
                // Index 0 is the inactive look and index 1 the claimable look, so the array needs
                // at least two sprites.
                m_GetButtonImage.sprite = m_ButtonSprites[0];
                m_CountDownTime.gameObject.SetActive(false);
                m_ButtonText.text = SystemTips.GetTipsContent("All_Get");
                break;
            case ACTIVITY_TARGET_STATUS_TYPE.NOTCOMPLETED:
                m_GetRewardButton.interactable = false;
                m_GetButtonImage.sprite = m_ButtonSprites[0];
                m_CountDownTime.gameObject.SetActive(true);
                m_CountDownTime.text = CalOnlineTime((int)m_CurOnlineSeconds);
                m_CountDownTime.color = Color.white;
                m_ButtonText.text = SystemTips.GetTipsContent("All_Get");
                // A not-completed row that is not the countdown target hides its countdown label
                // again.
                if (!m_StartCountDown)
                {
                    m_CountDownTime.gameObject.SetActive(false);
                }
                break;
            case ACTIVITY_TARGET_STATUS_TYPE.COMPLETED:
                m_GetRewardButton.interactable = true;
                m_GetButtonImage.sprite = m_ButtonSprites[1];
                m_CountDownTime.gameObject.SetActive(true);
                m_CountDownTime.color = Color.green;
                m_CountDownTime.text = SystemTips.GetTipsContent("All_CanGet");
                m_ButtonText.text = SystemTips.GetTipsContent("All_Get");
                break;
            case ACTIVITY_TARGET_STATUS_TYPE.CLAIMED:
                m_GetRewardButton.interactable = false;
                m_GetButtonImage.sprite = m_ButtonSprites[0];
                m_CountDownTime.gameObject.SetActive(true);
                m_CountDownTime.color = Color.green;
                m_CountDownTime.text = SystemTips.GetTipsContent("All_HaveGet");
                m_ButtonText.text = SystemTips.GetTipsContent("All_HaveGet");
                break;
        }

        // Claimed items are shown only for the claimed status: entry 0 fills the common slot and
        // entry 1 the VIP slot.
        if (list != null && list.Count > 0 && type == Protocols.ACTIVITY_TARGET_STATUS_TYPE.CLAIMED)
        {
            Protocols.GameItemBase commonItem = null;
            if (list[0] != null && list[0].itemId > 0)
            {
                Protocols.ActivityClaimedItem item = list[0];
                // Ids above 1000 become normal items with quantity and duration; other ids are
                // cast to a resource type with the count as amount. For example, id 1500 becomes a
                // normal item and id 3 a resource of type 3.
                if (item.itemId > 1000)
                {
                    commonItem = new Protocols.GameNormalItem()
                    {
                        itemId = item.itemId,
                        quantity = item.itemCount,
                        duration = item.itemDuration
                    };
                }
                else
                {
                    Protocols.GameResourceItem resItem = new GameResourceItem();
                    resItem.type = (GameResourceTypes)(short)item.itemId;
                    resItem.amount = item.itemCount;
                    commonItem = resItem;
                }
                // Quality 2 gives the common slot the luxury tag; any other quality gives it the
                // common tag.
                if (data.GetRewardQualityById(m_TargetId) == 2)//珍贵道具
                {
                    m_CommonItem.ReceiveAward(commonItem, EOnlineGiftItemType.GiftLuxury, m_NeedAnimation);
                }
                else
                {
                    m_CommonItem.ReceiveAward(commonItem, EOnlineGiftItemType.GiftCommon, m_NeedAnimation);
                }
            }

            Protocols.GameItemBase vipItem = null;
            // The VIP prize is the second entry; a list holding the common prize alone has none.
            if (list.Count > 1 && list[1] != null && list[1].itemId > 0)
            {
                Protocols.ActivityClaimedItem item = list[1];
                if (item.itemId > 1000)
                {
                    vipItem = new Protocols.GameNormalItem()
                    {
                        itemId = item.itemId,
                        quantity = item.itemCount,
                        duration = item.itemDuration
                    };
                }
                else
                {
                    Protocols.GameResourceItem resItem = new GameResourceItem();
                    resItem.type = (GameResourceTypes)(short)item.itemId;
                    resItem.amount = item.itemCount;
                    vipItem = resItem;
                }
                m_VipItem.ReceiveAward(vipItem, EOnlineGiftItemType.GiftVip, m_NeedAnimation);
            }
            // Cleared after a claimed refresh so the reveal animation plays once per claim; other
            // statuses leave the flag set.
            m_NeedAnimation = false;
        }
    }

    public void OnClickGetReward()
    {
        TotalOnlineGiftData data = ActivityLogic.Instance.GetActivityData().TotalOnlineGiftData;
        Protocols.PlayerActivityClaimRewardReq req = new Protocols.PlayerActivityClaimRewardReq();
        req.targetId = m_TargetId;
        req.activityId = data.ActivityId;
        // The response goes to the page's claim handler, which flags this row by target id for
        // animation.
        ClientNet.SendMessage(req);
    }

    public void SetNeedAnimation(bool flag)
    {
        m_NeedAnimation = flag;
    }

    public void InitUI(TotalOnlineGiftConf config)
    {
        TotalOnlineGiftData data = ActivityLogic.Instance.GetActivityData().TotalOnlineGiftData;

        m_TimeText.text = SystemTips.GetTipsContent("All_OnLine") + config.TotalOnlineTime + SystemTips.GetTipsContent("All_Minute");
        m_VipItem.Init(true, false, data.IsActivateVip);
        m_CommonItem.Init(false, false, data.IsActivateVip);
        m_TargetId = config.Id;
    }

    private void Update()
    {
        if (m_StartCountDown)
        {
            // Any time beyond one second is dropped when m_Time resets, so each tick takes at
            // least a second.
            m_Time += Time.deltaTime;
            if (m_Time >= 1)
            {
                m_Time = 0;
                m_CurOnlineSeconds--;
                // Clamped so the label stops at 00:00:00 rather than going negative.
                if (m_CurOnlineSeconds <= 0)
                {
                    m_CurOnlineSeconds = 0;
                }
                m_CountDownTime.text = CalOnlineTime((int)m_CurOnlineSeconds);
            }
        }
    }

    private string CalOnlineTime(float seconds)
    {
        // Hours do not wrap at 24: 3661 seconds gives 01:01:01 and 90000 gives 25:00:00.
        int hour = (int)seconds / 3600;
        int minute = ((int)seconds - hour * 3600) / 60;
        int second = (int)seconds - hour * 3600 - minute * 60;
        return string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);
    }

    void OnDisable()
    {
        // Both slots release their atlases whenever the row is disabled.
        m_VipItem.ReleaseAtlas();
        m_CommonItem.ReleaseAtlas();
    }
}

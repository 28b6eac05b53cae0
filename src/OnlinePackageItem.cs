/*
 * Shows one reward slot on the online gift page, either as a preview item or as a row's common or
 * VIP slot. Init sets the background, mask, VIP mark and fairy hint for the slot's role, and hides
 * the quality tag. ReceiveAward then tags the slot by gift type, fills the icon and count text
 * through SetItemInfor, and either reveals it at once or plays a two-step scale animation.
 * OnClickVipMark opens the VIP page on the FuluStar fairy section.
 */
using Protocols;
using UnityEngine;
using UnityEngine.UI;
using Utils;

public class OnlinePackageItem : CommonItemBase
{
    [SerializeField]
    private Sprite[] m_BgSprite;
    [SerializeField]
    private Sprite[] m_TagSprites;
    [SerializeField]
    private Text m_Duration;
    //遮罩物体
    [SerializeField]
    private GameObject m_Mask;
    //VIP字样
    [SerializeField]
    private GameObject m_VipMark;
    //未激活符箓猴boss
    [SerializeField]
    private Text m_FairyText;
    [SerializeField]
    private Image m_Bg;
    [SerializeField]
    private Image m_Tag;//活动道具的品质类型：一般，珍贵，奇珍
    [SerializeField]
    private GameObject m_Content;

    /// <summary>
    /// Set by Init; preview items never animate in ReceiveAward.
    /// </summary>
    private bool m_IsDisplayItem = false;
    private int ItemId = 0;

    public void Init(bool isVipItem, bool isDisplay, bool isActiveFairy)
    {
        m_Tag.gameObject.SetActive(false);
        m_IsDisplayItem = isDisplay;
        // Background 0 is for VIP slots and 1 for all others.
        m_Bg.sprite = isVipItem ? m_BgSprite[0] : m_BgSprite[1];
        if (isDisplay)
        {
            // A mask with x scale 0 is collapsed and hides nothing; scale 1 covers the slot.
            m_Mask.transform.localScale = new Vector3(0, 1, 1);
            m_VipMark.SetActive(false);
        }
        else
        {
            if (isVipItem)
            {
                m_Mask.transform.localScale = new Vector3(0, 1, 1);
                m_VipMark.SetActive(true);
                // The fairy hint is set only for VIP row slots, not previews, and shows when the
                // fairy is inactive.
                m_FairyText.gameObject.SetActive(!isActiveFairy);
            }
            else
            {
                m_Mask.transform.localScale = new Vector3(1, 1, 1);
                m_VipMark.gameObject.SetActive(false);
            }
        }
    }

    public void ReceiveAward(Protocols.GameItemBase item, EOnlineGiftItemType type, bool NeedAnimation = false)
    {
        // A null item keeps the slot as Init left it.
        if (item == null)
        {
            return;
        }
        m_VipMark.gameObject.SetActive(false);
        // Tag sprite 0 marks common gifts and 1 luxury gifts; VIP gifts show no tag.
        if (type == EOnlineGiftItemType.GiftCommon)
        {
            m_Tag.gameObject.SetActive(true);
            m_Tag.sprite = m_TagSprites[0];
        }
        else if (type == EOnlineGiftItemType.GiftLuxury)
        {
            m_Tag.gameObject.SetActive(true);
            m_Tag.sprite = m_TagSprites[1];
        }
        else
        {
            m_Tag.gameObject.SetActive(false);
        }
        SetItemInfor(item);
        if (m_IsDisplayItem)
        {
            OnRotationFinish();
        }
        else
        {
            if (NeedAnimation == false)
            {
                OnRotationFinish();
            }
            else
            {
                // The content is collapsed first, then the mask shrinks over 0.15 s and the
                // content grows back over another 0.15 s, 0.3 s in all.
                m_Content.transform.localScale = new Vector3(0, 1, 1);
                //领取道具动画
                TweenScale.Tween(m_Mask.gameObject, new Vector3(0, 1, 1), EaseType.Linear, LoopType.None, 0.15f,
                    () => 
                    {
                        TweenScale.Tween(m_Content, Vector3.one, EaseType.Linear, LoopType.None, 0.15f, null);
                    });
            }
        }
    }

    void OnRotationFinish()
    {
        m_Mask.transform.localScale = new Vector3(0, 1, 1);
        m_VipMark.SetActive(false);
    }

    private void SetItemInfor(Protocols.GameItemBase gameItem)
    {
        // Equip catalogue items are read as normal items; catalogues other than equip and resource
        // leave the slot unchanged.
        if (gameItem.catalog == Protocols.EItemCatalogues.Equip)
        {
            Protocols.GameNormalItem normalItem = gameItem as Protocols.GameNormalItem;
            StaticData.ItemStaticData staticData = GlobalFunc.GetStaticDataById<StaticData.ItemStaticData>(normalItem.ItemId);
            ItemId = normalItem.ItemId;
            // A missing item config only logs an error and leaves the icon and text as they were.
            if (staticData == null)
            {
                GlobalFunc.LogError("have not the item :" + normalItem.ItemId + " from item.bytes");
            }
            else
            {
                InitItem(ItemId, false, false);
                if (staticData.IsProps())
                {
                    m_Duration.text = normalItem.quantity + SystemTips.GetTipsContent("All_One");
                }
                else if (staticData.IsCloth() || staticData.IsAccessory() || staticData.IsJewelry())
                {
                    // Other item kinds keep their earlier duration text.
                    m_Duration.text = GlobalFunc.GetItemDurationStr(normalItem.duration);
                }
            }
        }
        else if (gameItem.catalog == Protocols.EItemCatalogues.Resource)
        {
            Protocols.GameResourceItem resourceItem = gameItem as Protocols.GameResourceItem;
            ItemId = resourceItem.ItemId;
            InitItem(ItemId, true, true);
            m_Duration.text = resourceItem.amount.ToString();
        }
    }

    public void OnClickVipMark()
    {
        if (!SystemOnOffData.IsOn(SystemOnOffType.Vip))
        {
            SystemOnOffData.NotAvailableTip();
            return;
        }
        // Unlike the page's tip button, this always opens the fairy section.
        VipLogic.Instance.ShowAction = EVipUIActionType.VipFairy;
        VipLogic.Instance.ShowFairyType = EVipSpecialFairy.FuluStar;
        UIWindow wnd = UIManager.uimanager.GetUIWnd(EWndID.UI_ActivityCenter);
        CommonUI.Instance.VipControl.ShowUI(wnd.transform, null, true);
    }
}

/*
 * Keeps a VIP entry icon alive across scenes as a common UI piece. About once per second it
 * switches between the VIP and non-VIP icons, updates the expiry label and greys the icon when the
 * VIP system is switched off. Warnings for less than three days or less than one day left, and the
 * overdue dialog, are each shown at most once per instance. Clicking opens the VIP panel only in
 * the lobby and only while the system is on. AttachTo, ShowUI, HideUI and Free move the icon
 * between parents.
 */
using UnityEngine;
using UnityEngine.UI;
using Protocols;
using UnityEngine.EventSystems;

public class VipEntry : MonoBehaviour, IStaticAttachedCommonUI
{
    [SerializeField]
    RectTransform m_Vip;
    [SerializeField]
    RectTransform m_NoVip;
    [SerializeField]
    Text m_VipDueDateText;
    [SerializeField]
    private Image m_VipImg;
    [SerializeField]
    private Image m_NoVipImg;
    /// <summary>
    /// Time of the last refresh; Update compares Time.time against it to refresh about once per
    /// second.
    /// </summary>
    float m_CurTime;
    /// <summary>
    /// The three flags are set once and never cleared here, so each warning shows at most once for
    /// this component.
    /// </summary>
    bool m_HasOutDateTip;
    bool m_HasShortDateTip;
    bool m_HasLongDateTip;

    /// <summary>
    /// Starts hidden; ShowUI activates it.
    /// </summary>
    void Start()
    {
        DontDestroyOnLoad(this);
        gameObject.SetActive(false);
    }

    void Update () 
    {
        if (Time.time - m_CurTime > 1f)
        {
            m_CurTime = Time.time;
            RefreshIcon();
            // A disabled VIP system gets the grey material on whichever icon is visible.
            if (m_VipImg.gameObject.activeSelf)
                GlobalFunc.SetImgMaterial(m_VipImg, !SystemOnOffData.IsOn(SystemOnOffType.Vip));
            if(m_NoVipImg.gameObject.activeSelf)
                GlobalFunc.SetImgMaterial(m_NoVipImg, !SystemOnOffData.IsOn(SystemOnOffType.Vip));
        }
    }

    public void OnClick(UnityEngine.EventSystems.BaseEventData data)
    {
        if(!SystemOnOffData.IsOn(SystemOnOffType.Vip))
        {
            SystemOnOffData.NotAvailableTip();
            return;
        }
        if(GlobalDefine.s_CurPlayerLocation == EPlayerLocation.Lobby)
        {
            CommonUI.Instance.VipControl.ShowUI();
        }
    }

    void RefreshIcon()
    {
        var playerAttrData = GamePlayer.MainPlayer.PlayerAttr.AttrData;
        if (playerAttrData.IsVip)
        {
            m_Vip.gameObject.SetActive(true);
            m_NoVip.gameObject.SetActive(false);
            m_VipDueDateText.gameObject.SetActive(false);
            // With a remaining time of 0 days and 20 hours, Days is 0 and the one-day warning
            // shows. With 2 days and 5 hours, Days is 2 and the soon-due warning shows. With 0
            // ticks or fewer, the label stays hidden.
            var leftTimeSpan = playerAttrData.VipDueDate - ServerTime.Instance.CurServerTime;
            if (leftTimeSpan.Ticks > 0)
            {
                if (leftTimeSpan.Days < 1)
                {
                    m_VipDueDateText.text = SystemTips.GetTipsContent("Vip_LessThanOneDay");
                    m_VipDueDateText.gameObject.SetActive(true);
                    if (!m_HasShortDateTip)
                    {
                        m_HasShortDateTip = true;
                        CommonUI.Instance.TieshiTips.Push(SystemTips.GetTipsContent("Vip_LessThanOneDayDesc"));

                        ShowMsgBox(SystemTips.GetTipsContent("Vip_LessThanOneDayDesc"));
                    }
                }
                else if (leftTimeSpan.Days < 3)
                {
                    m_VipDueDateText.text = SystemTips.GetTipsContent("Vip_SoonDue");
                    m_VipDueDateText.gameObject.SetActive(true);
                    if (!m_HasLongDateTip)
                    {
                        m_HasLongDateTip = true;
                        CommonUI.Instance.TieshiTips.Push(SystemTips.GetTipsContent("Vip_SoonDueDesc"));
                        ShowMsgBox(SystemTips.GetTipsContent("Vip_SoonDueDesc"));
                    }
                }
                else
                {
                    m_VipDueDateText.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            m_Vip.gameObject.SetActive(false);
            m_NoVip.gameObject.SetActive(true);
            m_VipDueDateText.text = SystemTips.GetTipsContent("Vip_UnOpen");
            m_VipDueDateText.gameObject.SetActive(true);


            // A non-VIP whose state is OverDue gets a one-time OK dialog whose callback runs
            // OnClick, with the same system and lobby checks.
            if (!m_HasOutDateTip && VipLogic.Instance.VipDueTimeState == EVipDueTimeState.OverDue)
            {
                m_HasOutDateTip = true;
                CommonUI.Instance.TipsBox.ShowOKTipsBox(new TipsBoxContent(SystemTips.GetTipsContent("Vip_DueDesc")), () =>
                {
                    OnClick(null);
                }, false);
            }
        }
    }

    /// <summary>
    /// Pushes a plain notification with no check or ignore actions, stamped with the server time.
    /// </summary>
    void ShowMsgBox(string tip)
    {
        var msgBox = CommonUI.Instance.MsgBox;
        MsgBoxItemModel msgBoxItemModel = new MsgBoxItemModel();
        msgBoxItemModel.IconType = EMsgBoxItemIconType.Default;
        msgBoxItemModel.MsgText = tip;
        msgBoxItemModel.MsgType = EMsgBoxItemMsgType.Notification;
        msgBoxItemModel.OnCheckAction = null;
        msgBoxItemModel.OnIgnoreAction = null;
        msgBoxItemModel.ReceivedTime = ServerTime.Instance.CurServerTime;
        msgBox.Push(msgBoxItemModel);
    }

    public void AttachTo(Transform parentTran, bool top = false)
    {
        transform.SetParent(parentTran);
        if (top)
        {
            transform.SetAsLastSibling();
        }
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        // The fixed anchored offset replaces the zero local position set above.
        gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(100f, -70f);
    }

    public void ShowUI(Transform parentTran = null, object uiData = null, bool top = false)
    {
        if (parentTran != null)
        {
            AttachTo(parentTran, top);
        }
        else if (top)
        {
            transform.SetAsLastSibling();
        }
        // Shown only when the VIP system is on; otherwise the call leaves it hidden.
        gameObject.SetActive(SystemOnOffData.IsOn(SystemOnOffType.Vip));
    }

    public void HideUI()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Re-parents the icon to the common UI root, if it is not already there, and hides it.
    /// </summary>
    public void Free()
    {
        var CommUITransform = CommonUI.Instance.GetTransform();
        if (transform.parent != CommUITransform)
        {
            transform.SetParent(CommUITransform);
        }
        gameObject.SetActive(false);       
    }
}

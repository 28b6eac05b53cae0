/*
 * Draws one message row and acts on its button. InitItem fills the type label, text, icon,
 * timestamp and action button from a model, and keeps the model and its owning view. A click runs
 * the model's check action, hides the whole message box for Ads and Record messages, and then asks
 * the view to remove the entry and redraw.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MsgBoxViewItem : MonoBehaviour
{
    [SerializeField] private Image m_Icon;
    [SerializeField] private Text m_MsgText;
    [SerializeField] private Text m_TimeText;
    [SerializeField] private Text m_TypeText;
    [SerializeField] private Button m_ActionButton;
    [SerializeField] private Text m_BtnText;

    private MsgBoxItemModel m_Model;
    private MsgBoxView m_MsgBoxView;

    public void InitItem(MsgBoxItemModel model, Sprite iconSprite, MsgBoxView msgBoxView)
    {
        this.m_Model = model;
        this.m_MsgBoxView = msgBoxView;

        // The type label is looked up by the enum name of the icon type.
        m_TypeText.text = SystemTips.GetTipsContent(model.IconType.ToString());
        m_MsgText.text = model.MsgText;
        m_Icon.sprite = iconSprite;
        m_Icon.SetNativeSize();
        m_TimeText.text = model.ReceivedTime.ToString("yyyy-MM-dd HH:mm:ss");

        // None and Notification messages have no button. Ads messages get a delete label, and
        // every other type gets a look label.
        if (model.MsgType == EMsgBoxItemMsgType.None || model.MsgType == EMsgBoxItemMsgType.Notification)
        {
            m_ActionButton.gameObject.SetActive(false);
        }
        else
        {
            if (model.MsgType == EMsgBoxItemMsgType.Ads)
            {
                m_BtnText.text = SystemTips.GetTipsContent("Message_DeleteMessage");
            }
            else
            {
                m_BtnText.text = SystemTips.GetTipsContent("Message_LookMessage");
            }
            m_ActionButton.gameObject.SetActive(true);
        }

    }

    public void OnActionBtnClick()
    {
        // The check callback runs first. Every type is then removed from the list, even when the
        // box stays open.
        if (m_Model.OnCheckAction != null)
            m_Model.OnCheckAction.Invoke();

        if (m_Model.MsgType == EMsgBoxItemMsgType.Ads ||
            m_Model.MsgType == EMsgBoxItemMsgType.Record)
        {
            CommonUI.Instance.MsgBox.HideUI();
        }
        m_MsgBoxView.RefreshViewWhenOpen(m_Model);
    }

    private string GetTimeString()
    {
        // Reports only the largest non-zero unit among days, hours and minutes; 1 day 5 hours
        // yields 1. Under a minute it gives the "MsgBox_Just" tip.
        TimeSpan stamp = DateTime.Now.Subtract(m_Model.ReceivedTime);
        if (stamp.Days > 0)
            return SystemTips.GetTipsContent("MsgBox_AnyDaysBefore", stamp.Days.ToString());
        if (stamp.Hours > 0)
            return SystemTips.GetTipsContent("MsgBox_AnyDaysBefore", stamp.Hours.ToString());
        if (stamp.Minutes > 0)
            return SystemTips.GetTipsContent("MsgBox_AnyDaysBefore", stamp.Minutes.ToString());

        return SystemTips.GetTipsContent("MsgBox_Just");
    }
}

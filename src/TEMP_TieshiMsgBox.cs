// TEMP: stands in for issue 11's TieshiTipsControl, MsgBoxControl, their enums and CommonUI.TieshiTips/MsgBox until main has them; delete then.
using System.Collections.Generic;
using UnityEngine;

public enum EMsgBoxItemIconType { None, Default, DanceGroup, Mall, Friend, Qinglv, RedEvlelope, Level }

public enum EMsgBoxItemMsgType { None, Notification, Ads, Record }

public class TieshiTipsControl : MonoBehaviour
{
    private readonly List<string> m_TipsStrList = new List<string>();

    public void Push(string tip)
    {
        m_TipsStrList.Add(tip);
    }
}

public class MsgBoxControl : MonoBehaviour
{
    private readonly List<MsgBoxItemModel> m_ModelList = new List<MsgBoxItemModel>();

    public void Push(MsgBoxItemModel model)
    {
        m_ModelList.Insert(0, model);
    }

    public List<MsgBoxItemModel> GetMsgList()
    {
        return m_ModelList;
    }
}

public static class TEMP_CommonUITieshiMsgBox
{
    extension(CommonUI ui)
    {
        public TieshiTipsControl TieshiTips
        {
            get { return ui.GetComponentInChildren<TieshiTipsControl>(true) ?? CommonUI.CreateChild<TieshiTipsControl>(ui.transform, "TieshiTips"); }
        }

        public MsgBoxControl MsgBox
        {
            get { return ui.GetComponentInChildren<MsgBoxControl>(true) ?? CommonUI.CreateChild<MsgBoxControl>(ui.transform, "MsgBox"); }
        }
    }
}

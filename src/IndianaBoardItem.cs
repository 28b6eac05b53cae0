/*
 * Fills one row of a lucky-treasure announcement board. It shows the winner's name, a phase line
 * and the reward with its duration or count. It keeps the winner's role id and the reward item id
 * for the two click handlers. The reward comes from a comma-separated string, and the text rects
 * are sized from character counts.
 */
using UnityEngine;
using UnityEngine.UI;
using Protocols;
using StaticData;

public class IndianaBoardItem : MonoBehaviour
{
    [SerializeField] private Text m_PlayerName;
    [SerializeField] private Text m_Content;
    [SerializeField] private Text m_ItemMsg;
    [SerializeField] private RectTransform m_PlayerRect;
    [SerializeField] private RectTransform m_ItemRect;

    private ulong m_PlayerId = 0;
    private int m_ItemId = 0;

    public void InitMsg(IndianaAnnouncementItem item)
    {
        IndianaItemEntry _entry = ActivityLogic.Instance.GetActivityData().GetLuckTreasureConfsById(item.entryId);
        // rewardItem is read as item id, count, time at positions 0, 1 and 2.
        var _items = item.rewardItem.Split(new char[] { ',' });
        int _itemId;
        int _itemCount;
        int _time;
        string _timeStr = null;
        // If any part fails to parse, the texts are left unchanged, but the ids below are still
        // stored. The item id is 0 when the first parse fails.
        if (int.TryParse(_items[0], out _itemId) && int.TryParse(_items[2], out _time) && int.TryParse(_items[1], out _itemCount))
        {
            ItemStaticData _item = GlobalFunc.GetStaticDataById<ItemStaticData>(_itemId);            
            // Equipment shows its duration; any other item shows its count followed by the
            // "All_One" tip.
            if (_item.IsEquip())
            {
                _timeStr = SetTimeToShow(_time);
            }
            else
            {
                _timeStr = _itemCount + SystemTips.GetTipsContent("All_One");
            }
            m_PlayerName.text = item.rewardRoleName;
            m_Content.text = SystemTips.GetTipsContent("LuckTreasure_AnnounceTxt", item.dtPhase.ToString("yyyy/MM/dd"),
                _entry.Type != 1 ? "10":"1", item.turn.ToString());
            m_ItemMsg.text = _item.Name + "(" + _timeStr + ")";
            // Width is 7 units per counted character, e.g. 10 characters give 70.
            m_PlayerRect.sizeDelta = new Vector2(GlobalFunc.GetTextCharCount(item.rewardRoleName)*7, 1.2f);
            m_ItemRect.sizeDelta = new Vector2(GlobalFunc.GetTextCharCount(m_ItemMsg.text) * 7, 1.2f);
            m_ItemRect.anchoredPosition = Vector2.zero;
        }
        m_PlayerId = item.rewardRoleId;
        m_ItemId = _itemId;
    }

    /// <summary>
    /// A negative time means permanent and zero gives an empty string; positive values step down
    /// through units by division, e.g. 7200 gives minute 120, hour 2, shown with the "All_Hour" tip.
    /// </summary>
    private string SetTimeToShow(int time)
    {
        if (time < 0)
        {
            return SystemTips.GetTipsContent("All_Forever");
        }
        else if (time == 0)
        {
            return string.Empty;
        }
        else
        {
            // The seconds part is only used under one minute, e.g. 45 shows 45 seconds. Larger
            // units truncate: 90 shows 1 minute, and 90000 gives hour 25 and shows 1 day.
            int second = time % 60;
            int minute = time / 60;
            if (minute == 0)
            {
                return second + SystemTips.GetTipsContent("All_Second");
            }
            else
            {
                if (minute < 60)
                {
                    return minute + SystemTips.GetTipsContent("All_Minute");
                }
                else
                {
                    int hour = minute / 60;
                    if (hour < 24)
                    {
                        return hour + SystemTips.GetTipsContent("All_Hour");
                    }
                    else
                    {
                        int day = hour / 24;
                        return day + SystemTips.GetTipsContent("All_Day");
                    }
                }
            }
        }
    }

    public void OnClickPlayerView()
    {
        // Clicking one's own name does nothing; only other players open the operate panel.
        if (m_PlayerId != GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId)
        {
            CommonUI.Instance.OperatePanel.InitView(EOperateFromType.None, null, m_PlayerId);
        }
    }

    public void OnClickItem()
    {
        ItemDetailViewModel viewModel = new ItemDetailViewModel();
        viewModel.ItemId = m_ItemId;
        // Shows the reward item's details with buying turned off.
        viewModel.CanBuy = false;
        viewModel.ShowModel = true;
        CommonUI.Instance.ItemDetailView.ShowUI(null, viewModel, true);
    }
}

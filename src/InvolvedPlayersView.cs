/*
 * Builds the panel that lists players in one lucky-treasure entry, with the local player's own
 * row, turn toggles and an empty-turn message. ShowView is the entry point. It rebuilds the turn
 * toggles from the entry's config, fills the own row from the player map or from local player
 * data, and reuses or adds pooled player rows. Turn toggles call back into OnShowEmpty, and their
 * IsShow flag drives the down-arrow hint during scrolling. Closing switches all toggles off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Protocols;

public class InvolvedPlayerItem : MonoBehaviour
{
    [SerializeField] private FaceItem m_HeadIcon;
    [SerializeField] private Image m_SexImg;
    [SerializeField] private Text m_NameTxt;
    [SerializeField] private Text m_LevelTxt;
    [SerializeField] private Image m_VipImg;
    [SerializeField] private Text m_CodeNum;
    [SerializeField] private GameObject m_CodeObj;
    [SerializeField] private CodeItem m_CodeItem;
    [SerializeField] private GameObject m_SuccessObj;

    private ulong m_RoleId;

    /// <summary>
    /// hasreward shows both the code and the success marker; the code is bound either way.
    /// </summary>
    public void Init(IndianaPlayer info, bool hasreward, string code)
    {
        m_CodeItem.InitItem(code, true);
        m_CodeObj.SetActive(hasreward);
        m_SuccessObj.SetActive(hasreward);
        m_RoleId = info.roleId;
        m_HeadIcon.InitImageItem(info.roleId, info.Sex);
        m_SexImg.sprite = CommonUI.Instance.GetSexSmallSprite(info.Sex);
        m_NameTxt.text = info.name;
        m_LevelTxt.text = SystemTips.GetTipsContent("All_Level") + info.level;
        // A VIP level of 0 or below clears the sprite and hides the image.
        m_VipImg.sprite = (info.vipLevel <= 0) ? null : CommonUI.Instance.GetVipSmallSprite(true, info.vipLevel);
        m_VipImg.gameObject.SetActive(info.vipLevel > 0);
        m_CodeNum.text = info.codeNum.ToString();
    }

    /// <summary>
    /// Fills the row from the local player when they are not in the player map, with an empty code
    /// count.
    /// </summary>
    public void Init()
    {
        PlayerAttrData attrData = GamePlayer.MainPlayer.PlayerAttr.AttrData;
        m_RoleId = attrData.RoleId;
        m_HeadIcon.InitImageItem(attrData.RoleId, attrData.Sex);
        m_SexImg.sprite = CommonUI.Instance.GetSexSmallSprite(attrData.Sex);
        m_NameTxt.text = attrData.Name;
        m_LevelTxt.text = SystemTips.GetTipsContent("All_Level") + attrData.Level;
        m_VipImg.sprite = attrData.IsVip ? CommonUI.Instance.GetVipSmallSprite(attrData.IsVip, attrData.VipLevel) : null;
        m_VipImg.gameObject.SetActive(attrData.IsVip);
        m_CodeNum.text = string.Empty;
    }

    public void OnClickHead()
    {
        if (m_RoleId != GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId)
        {
            CommonUI.Instance.OperatePanel.InitView(EOperateFromType.None, null, m_RoleId);
        }
    }
}

public class InvolvedPlayersView : MonoBehaviour
{
    [SerializeField] private GameObject m_TreasureRankPreb;
    [SerializeField] private RectTransform m_RankLayout;
    [SerializeField] private InvolvedPlayerItem m_MyView;
    [SerializeField] private Text m_NoMessageTxt;
    [SerializeField] private GameObject m_GoBtn;
    [SerializeField] private GameObject m_TurnItemPreb;//单个轮次预设
    [SerializeField] private RectTransform m_TurnLayout;
    [SerializeField] private GameObject m_NextImg;//往下反向箭头图片
    [SerializeField] private GameObject m_EmptyObj;//查看某一轮次为空
    [SerializeField] private Text m_EmptyTxt;//查看某一轮次为空，内容
    [SerializeField] private GameObject m_MyCodeObj;
    [SerializeField] private ToggleGroup m_TurnToggleGroup;

    private LuckTreasureControl m_Ctrl;
    private int m_EntryId;
    private bool m_HasReward;
    /// <summary>
    /// Pooled rows and toggles are never destroyed; ShowView hides the surplus and reuses them.
    /// </summary>
    private List<IndianaTurnItem> turnList = new List<IndianaTurnItem>();
    private List<InvolvedPlayerItem> playerList = new List<InvolvedPlayerItem>();
    private string m_code = string.Empty;

    public void ShowView(IndianaItem item, Dictionary<ulong, IndianaPlayer> playerDic,
        LuckTreasureControl ctrl, bool hasReward, string code, int turn)
    {
        m_Ctrl = ctrl;
        m_EntryId = item.entryId;
        m_HasReward = hasReward;
        m_code = code;
        IndianaItemEntry _indianaEntry = ActivityLogic.Instance.GetActivityData().GetLuckTreasureConfsById(item.entryId);
        if(_indianaEntry != null)
        {
            // With no config for the entry, the toggles from the last call are left as they were.
            CheckAndCreateTrunItem(_indianaEntry.TurnNum, turn);
        }
        if (playerDic.ContainsKey(GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId))
        {
            // The own row is never marked as winner, even when m_HasReward is set.
            m_MyView.Init(playerDic[GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId], false, code);
            m_NoMessageTxt.gameObject.SetActive(false);
            m_GoBtn.SetActive(false);
        }
        else
        {
            m_MyView.Init();
            m_NoMessageTxt.gameObject.SetActive(true);
            // Offers the go button only while the entry is still NotCompleted.
            m_GoBtn.SetActive(item.state == EIndianaState.NotCompleted);
        }
        // The arrow starts visible only with more than five turns, matching the index 5 check in
        // OnScrollContentValueChanged.
        m_NextImg.SetActive(_indianaEntry != null && _indianaEntry.TurnNum > 5);
        CheckCreatePlayerItems(playerDic);
        m_EmptyObj.gameObject.SetActive(false);
        m_MyCodeObj.SetActive(true);
        gameObject.SetActive(true);
    }

    private void CheckCreatePlayerItems(Dictionary<ulong, IndianaPlayer> dic)
    {
        // Grows the pool to the map size and hides extra rows, e.g. 8 rows and 5 players leave
        // rows 5 to 7 hidden.
        if (playerList.Count > dic.Count)
        {
            for (int i = 0; i < playerList.Count; i++)
            {
                playerList[i].gameObject.SetActive(i < dic.Count);
            }
        }
        else
        {
            for (int i = 0; i < dic.Count; i++)
            {
                if (i < playerList.Count)
                {
                    playerList[i].gameObject.SetActive(true);
                }
                else
                {
                    GameObject go = Instantiate(m_TreasureRankPreb);
                    playerList.Add(go.GetComponent<InvolvedPlayerItem>());
                    go.transform.SetParent(m_RankLayout);
                    GlobalFunc.InitialTransform(go.transform);
                }
            }
        }
        var _iter = dic.GetEnumerator();
        int count = 0;
        while (_iter.MoveNext())
        {
            var _pair = _iter.Current;
            var item = playerList[count++];
            // The winner mark goes to whichever player the dictionary enumerates first; every row
            // gets the same m_code.
            if(count == 1 && m_HasReward)
            {
                item.Init(_pair.Value, true, m_code);
            }
            else
            {
                item.Init(_pair.Value, false, m_code);
            }
        }
    }

    private void CheckAndCreateTrunItem(int turnCount,int turn)
    {
        for (int i = 0; i < turnList.Count; i++)
        {
            turnList[i].gameObject.SetActive(false);
        }
        // Only missing toggles are created, so the pool grows to the largest turn count seen.
        for (int i = turnList.Count; i < turnCount; i++)
        {
            GameObject go = Instantiate(m_TurnItemPreb);
            turnList.Add(go.GetComponent<IndianaTurnItem>());
            Transform trans = go.gameObject.transform;
            trans.SetParent(m_TurnLayout);
            GlobalFunc.InitialTransform(trans);
            go.SetActive(false);
        }
        for (int i = 0; i < turnCount; i++)
        {
            IndianaTurnItem _item = turnList[i];
            _item.InitItem(m_EntryId, i + 1, this, m_TurnToggleGroup);
            // Each toggle is set while inactive. This way the OnClickToggle activeSelf check skips
            // the query for the preselected turn. Example: turn 3 switches on index 2, and a turn
            // of 0 or beyond turnCount leaves all off.
            _item.gameObject.SetActive(false);
            if (i == turn - 1)
            {
                _item.m_toggle.isOn = true;
            }
            else
            {
                _item.m_toggle.isOn = false;
            }
            _item.gameObject.SetActive(true);
        }
        for (int i = 0; i < turnCount; i++)
        {
            turnList[i].gameObject.SetActive(true);
        }
    }

    public void OnScrollContentValueChanged(Vector2 vec)
    {
        // Only acts from the sixth active toggle on. The arrow hides once the last toggle's
        // graphic is the topmost hit.
        int lastShown = turnList.FindLastIndex(turnItem => turnItem.gameObject.activeSelf);
        if(lastShown >= 5)
        {
            if (turnList[lastShown].IsShow)
            {
                m_NextImg.SetActive(false);
            }
            else
            {
                m_NextImg.SetActive(true);
            }
        }
    }

    public void OnClickGoToIndianaBtn()
    {
        if (m_Ctrl != null)
        {
            // Sends the entry to the controller before hiding this panel.
            m_Ctrl.OnSelectedItem(m_EntryId);
        }
        gameObject.SetActive(false);
    }


    public void OnClickClose()
    {
        gameObject.SetActive(false);
        // Clears selection so the next ShowView starts with only its chosen turn on.
        for(int i = 0; i < turnList.Count; i++)
        {
            turnList[i].m_toggle.isOn = false;
        }
    }

    public void OnShowEmpty(int turn,int curTurn)
    {
        // Both turns go into the tip as the one asked for and the one current.
        m_EmptyTxt.text = SystemTips.GetTipsContent(ETipsCode.LuckTreasure_TurnEmptyTxt, turn.ToString(), curTurn.ToString());
        m_EmptyObj.SetActive(true);
        // Swaps the own-code panel for the empty message; ShowView reverses this.
        m_MyCodeObj.SetActive(false);
    }
}

/*
 * One prize cell in the draw window. Init stores the controller, looks up the entry's tab type
 * from the activity config and fills the cell. RefreshItem rebinds the cell to a new turn's item.
 * The buy and players buttons forward the bound entry id to the controller or the server, so Init
 * must run before any click.
 */
using Protocols;
using StaticData;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A prize of the draw window: its turn, the latest buy notice, a buy button while the draw is
/// open, and the players of its current turn on request.
/// </summary>
public class TreasureItem : MonoBehaviour
{
    [SerializeField] private Text m_TurnTxt;
    [SerializeField] private Text m_MsgTxt;
    [SerializeField] private GameObject m_BuyBtn;
    [SerializeField] private GameObject m_SelectedObj;
    [SerializeField] private GameObject m_Highlight;

    private LuckTreasureControl m_Ctrl;
    private IndianaItem m_Item;
    private int m_EntryId;
    private EIndianaType m_Type;

    public void Init(IndianaItem item, LuckTreasureControl ctrl)
    {
        m_Ctrl = ctrl;
        // The type is read only here. RefreshItem doesn't update it, so a cell rebound to an entry
        // of another type keeps its old tab type.
        m_Type = (EIndianaType)ActivityLogic.Instance.GetActivityData().GetLuckTreasureConfsById(item.entryId).Type;
        RefreshItem(item);
        RefreshBtnStatus();
    }

    public void RefreshItem(IndianaItem item)
    {
        m_Item = item;
        m_EntryId = item.entryId;
        m_TurnTxt.text = SystemTips.GetTipsContent(ETipsCode.LuckTreasure_TurnTxt, item.turn.ToString());
    }

    public void RefreshBtnStatus()
    {
        // The buy button shows only while the Indiana activity is not closed.
        m_BuyBtn.SetActive(!ActivityLogic.Instance.IsActivityClose(ActivityLogic.Instance.GetActivityData().GetActivityStatusByType(ACTIVITY_TYPE.Indiana)));
    }

    public void RefreshCloseBtn()
    {
        m_BuyBtn.SetActive(false);
    }

    public void ShowMsg(IndianaCodeBuyNtf ntf)
    {
        // The buyer's role name fills {0} and the code count fills {1} of the LuckTreasure_BuyMsg
        // text.
        m_MsgTxt.text = SystemTips.GetTipsContent("LuckTreasure_BuyMsg", ntf.RoleName, ntf.CodeNum.ToString());
    }

    public int GetIndinaId()
    {
        return m_EntryId;
    }

    // 0 (no tab) until an entry is bound.
    public EIndianaType GetIndianaType()
    {
        return m_Type;
    }

    public void OnSelected(bool selected)
    {
        m_SelectedObj.SetActive(selected);
    }

    public GameObject AttachHighlight()
    {
        return m_Highlight;
    }

    public void OnClickBuy()
    {
        m_Ctrl.OnClickBuyBtn(m_EntryId);
    }

    public void OnClickPlayers()
    {
        PlayerIndianaResultQueryReq req = new PlayerIndianaResultQueryReq();
        req.entryId = m_EntryId;
        // The turn comes from the last RefreshItem, so the query asks for the turn the cell shows.
        // The wait ends on the matching result response.
        req.turn = m_Item.turn;
        ClientNet.SendMessage(req);
        CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_PLAYER_INDIANA_RESULT_QUERY_RSP);
    }
}

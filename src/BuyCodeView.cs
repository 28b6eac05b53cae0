/*
 * ShowView records the entry id, fills the prize name and code price from the activity's draw data
 * and opens the panel; OnClickBuy sends that id with the regulator's count, so ShowView must come
 * first.
 */
using Protocols;
using Protocols.Error;
using StaticData;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel for buying codes of a draw entry: the entry's prize and the price of one code, and the
/// count to buy. A refused buy shows its error's tip; a bought one closes the panel.
/// </summary>
public class BuyCodeView : MonoBehaviour
{
    [SerializeField] private Text m_ItemName;
    [SerializeField] private Text m_PriceText;
    [SerializeField] private FigureRegulator m_Regulator;
    [SerializeField] private Button m_BuyBtn;
    [SerializeField] private Button m_CloseBtn;

    private int m_EntryId;

    private void OnEnable()
    {
        // Paired with the removal in OnDisable, so a buy reply that arrives after the panel closes
        // is not handled here.
        EventManager.AddL2UEventListener<PlayerIndianaCodeBuyRsp>("L2U_PlayerIndianaCodeBuyRsp", HandleCodeBuyRsp);
    }

    private void OnDisable()
    {
        EventManager.RemoveL2UEventListener<PlayerIndianaCodeBuyRsp>("L2U_PlayerIndianaCodeBuyRsp", HandleCodeBuyRsp);
    }

    public void ShowView(int entryId)
    {
        m_EntryId = entryId;
        IndianaItemEntry entry = ActivityLogic.Instance.GetActivityData().GetLuckTreasureConfsById(entryId);
        // The first comma-separated part of Item is the prize's item id, e.g. "1001,2" gives 1001;
        // an unknown id leaves the name blank.
        ItemStaticData item = GlobalFunc.GetStaticDataById<ItemStaticData>(int.Parse(entry.Item.Split(',')[0]));
        m_ItemName.text = item == null ? string.Empty : item.Name;
        m_PriceText.text = entry.Price.ToString();
        m_Regulator.Init(1, 1, int.MaxValue, 1, null);
        gameObject.SetActive(true);
    }

    public void OnClickBuy()
    {
        PlayerIndianaCodeBuyReq req = new PlayerIndianaCodeBuyReq();
        req.entryId = m_EntryId;
        req.codeNum = m_Regulator.Quantity;
        ClientNet.SendMessage(req);
    }

    public void OnClickClose()
    {
        gameObject.SetActive(false);
    }

    private void HandleCodeBuyRsp(PlayerIndianaCodeBuyRsp rsp)
    {
        if (rsp.code == ErrorID.Success)
        {
            gameObject.SetActive(false);
        }
        else
        {
            // The error code's name is the tip key, and the panel stays open so the buy can be
            // tried again.
            CommonUI.Instance.BubbleTips.Push(SystemTips.GetTipsContent(rsp.code.ToString()), false);
        }
    }
}

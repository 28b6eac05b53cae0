/*
 * Shows the detail panel for one item: its name colored by the item's stone level, its description
 * and source text, and synthesize and quick-buy buttons chosen from the item's drop configs. Both
 * buttons pass the stored item id on to BuildUIControl, which opens the matching view.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ProduceDetailView : MonoBehaviour
{
    [SerializeField]
    Text m_ProduceItemName;                 //制作物品的名称
    [SerializeField]
    Text m_Source;                              //制作物品的来源
    [SerializeField]
    Text m_Describe;                            //制作物品的描述
    [SerializeField]
    GameObject m_SynBtn;                      //合成按钮

    [SerializeField]
    GameObject m_BuyBtn;                    //快速购买的按钮

    [SerializeField]
    ProduceStoneItem m_ProduceItem;

    [SerializeField]
    BuildUIControl m_BuildControl;

    /// <summary>
    /// 当前物品的ID
    /// </summary>
    int m_ItemId;

    /// <summary>
    /// 显示详细界面
    /// </summary>
    /// <param name="itemId"></param>
    public void ShowView(int itemId)
    {
        m_ItemId = itemId;
        m_ProduceItem.Init(itemId, false, false, null);

        // If the item has no static data, an error is logged and the texts keep whatever the
        // previous call set.
        if (m_ProduceItem.ItemStaticData != null)
        {
            m_Describe.text = m_ProduceItem.ItemStaticData.Desc;
            m_Source.text = m_ProduceItem.ItemStaticData.Tips;
            // Levels 0 to 3 map to yellow, green, blue and white; any other level leaves the color
            // unchanged.
            if (m_ProduceItem.Level == 0)
            {
                m_ProduceItemName.color = Color.yellow;
            }
            else if (m_ProduceItem.Level == 1)
            {
                m_ProduceItemName.color = Color.green;
            }
            else if (m_ProduceItem.Level == 2)
            {
                m_ProduceItemName.color = Color.blue;
            }
            else if (m_ProduceItem.Level == 3)
            {
                m_ProduceItemName.color = Color.white;
            }

            m_ProduceItemName.text = m_ProduceItem.ItemStaticData.Name;
        }
        else
        {
            GlobalFunc.LogError("itemId is nit exist : " + itemId);
        }

        List<StaticData.JewelDropConf> jewelDrop = VipLogic.Instance.GetJewelDropConfByItemId(itemId);
        bool isbuy = false;
        bool issyn = false;
        // Drop type 2 marks the item as buyable and type 3 as synthesizable; other types are
        // ignored, and repeated types just set the same flag again.
        for (int i = 0; i < jewelDrop.Count; i++)
        {
            if (jewelDrop[i].Type == 2)
            {
                isbuy = true;
            }
            else if (jewelDrop[i].Type == 3)
            {
                issyn = true;
            }
        }

        // The buy button also needs a matching mall entry, so without one it stays hidden even
        // when a type 2 drop exists.
        m_BuyBtn.SetActive(isbuy && MomoMallData.Instance.GetMomoGoodByItemId(itemId)!=null);
        m_SynBtn.SetActive(issyn);

        gameObject.SetActive(true);
    }

    /// <summary>
    /// 隐藏当前
    /// </summary>
    public void HideView()
    {
        m_ProduceItem.SetViewVisible(false);
        gameObject.SetActive(false);
    }

    #region 按钮点击事件

    public void OnClickSynBtn()
    {

        m_BuildControl.ShowSynView(m_ItemId);
    }

    public void OnClickButBtn()
    {
        m_BuildControl.ShowQuickBuyView(m_ItemId);
    }

    public void OnCloseBtn()
    {
        HideView();
    }

    #endregion
}

/*
 * One row of a batch gem synthesis list: it shows the target gem, its name, the bag count of its
 * material, and a quantity regulator whose upper bound is how many syntheses the bag allows. Init
 * must run before Pair or the regulator is used, because it stores the gem config and the cost
 * list. The regulator callbacks keep m_Quantity in step, and Pair reports the gem config id
 * together with that quantity.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using StaticData;

public class SynthetizeGemstoneElem : MonoBehaviour
{
    [SerializeField]
    CommonItemBase m_CurGemstone;                       //当前的宝石信息展示

    [SerializeField]
    Text m_StoneName;                                   //宝石的名称

    [SerializeField]
    FigureRegulator m_Regulator;

    [SerializeField]
    SynthetizeMaterialItem m_TheItem;                   //所需要的item

    SynthetizeGemstoneView m_SynthetizeGemstoneView;

    /// <summary>
    /// Upper cap on the batch count, applied in GetSynthetizeMaxCount.
    /// </summary>
    int m_SynthetizeLimit = 99;                               //可合成的item的数量上限

    int m_Quantity;                                     //合成选中的数量
    Dictionary<int, int> m_CostItemList;              //每一个合成需要的物品和材料的数量
    int m_SynthetizeMoney;


    StaticData.JewelConf m_JewelConf;
    /// <summary>
    /// 返回一个Pair，<宝石Id,选中的数量>
    /// </summary>
    public KeyValuePair<int, int> Pair
    {
        get
        {
            KeyValuePair<int, int> pair = new KeyValuePair<int, int>(m_JewelConf.Id, m_Quantity);
            return pair;
        }
    }

    /// <summary>
    /// 返回的Jewel，为了设置最大批量合成做准备
    /// </summary>
    public StaticData.JewelConf JewelConf
    {
        get
        {
            return m_JewelConf;
        }
    }

    /// <summary>
    /// 绑定宝石界面
    /// </summary>
    /// <param name="GemstoneView"></param>
    public void Attach(SynthetizeGemstoneView GemstoneView)
    {
        m_SynthetizeGemstoneView = GemstoneView;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(JewelConf conf)
    {
        // Each Init starts the selected quantity back at 0.
        m_Quantity = 0;
        m_JewelConf = conf;
        m_CurGemstone.InitItem(conf.ItemId, false, false);
        m_CurGemstone.SetViewVisible(true);
        m_StoneName.text = (m_CurGemstone.ItemStaticData == null) ? string.Empty : m_CurGemstone.ItemStaticData.Name;
        m_SynthetizeMoney = conf.CostdMoneyNum;
        m_CostItemList = conf.GetCosteItem();
        
        m_Regulator.Init(0, 0, GetSynthetizeMaxCount(m_CostItemList), 1, null, NoteParentToChange, NoteParentToChange, null);
        // Only the first cost key's count is shown in the material cell, so the cost list must
        // hold at least one entry.
        List<int> keys = new List<int>(m_CostItemList.Keys);
        int currentCount = ItemBagLogic.Instance.GetItemCount(keys[0]);
        m_TheItem.SetItemNum(currentCount);
        m_TheItem.SetViewVisible(true);
    }


    /// <summary>
    /// Recomputes the regulator bound from the current bag, for use after counts change.
    /// </summary>
    public void SetMaxNum()
    {
        m_Regulator.MaxNum = GetSynthetizeMaxCount(m_CostItemList);
    }

    private void NoteParentToChange()
    {
        // The callback runs on each regulator press, and m_Quantity changes only when the
        // regulator value really differs from it.
        if (m_Regulator.Quantity != m_Quantity)
        {
            //数量改变了再去通知
            int chagneValue = Math.Abs(m_Regulator.Quantity - m_Quantity);
            Dictionary<int, int> reserveDic = new Dictionary<int, int>();
            foreach (var pair in m_CostItemList)
            {
                reserveDic.Add(pair.Key, pair.Value * chagneValue);
            }
            m_Quantity = m_Regulator.Quantity;
        }
    }

    /// <summary>
    /// 设置使用的材料数量
    /// </summary>
    /// <param name="dic"></param>
    public void ResetMaterialItemNum(Dictionary<int, int> dic)
    {
        // Only a visible material cell whose item id is a key of dic takes the new count; a cell
        // with no static data looks up id 0.
        if (dic == null) { return; }
        int itemId = (m_TheItem.ItemStaticData == null) ? 0 : m_TheItem.ItemStaticData.Id;
        if (m_TheItem.gameObject.activeInHierarchy && dic.ContainsKey(itemId))
        {
            m_TheItem.SetItemNum(dic[itemId]);
        }
    }

    public void OnClickMaxBtn()
    {
        // Jumping to the max goes through the same update path as the add and reduce callbacks.
        m_Regulator.Quantity = m_Regulator.MaxNum;
        NoteParentToChange();
    }

    public void SetViewVisible(bool visible)
    {
        gameObject.SetActive(visible);
        // Hiding also hides both item cells and sets the regulator back to 0.
        if (!visible)
        {
            RealseAll();
            m_Regulator.Quantity = 0;
        }
    }


    //最大批量合成数量
    private int GetSynthetizeMaxCount(Dictionary<int, int> dic)
    {
        // A null or empty cost list, or any material with 0 owned, gives 0.
        if (dic == null || dic.Count <= 0) { return 0; }
        List<int> counts = new List<int>();
        foreach (var pair in dic)
        {
            int hasCount = ItemBagLogic.Instance.GetItemCount(pair.Key);
            if (hasCount == 0) { return 0; }
            int needCount = pair.Value;
            // Each material allows its owned count divided by its need, rounded down, and the
            // smallest result wins: 10 owned of a need-3 material and 50 owned of a need-5
            // material give 3 and 10, so 3.
            int currentCount = hasCount / needCount;
            currentCount = Math.Max(currentCount, 0);
            counts.Add(currentCount);
        }

        counts.Sort((a1, a2) =>
        {
            return a1 - a2;
        });

        // Owned materials are not reserved by a selection, so the max is what the full stock
        // allows, capped at 99.
        return Math.Min(counts[0], m_SynthetizeLimit);

    }

    void RealseAll()
    {
        m_CurGemstone.SetViewVisible(false);
        m_TheItem.SetViewVisible(false);
    }
}

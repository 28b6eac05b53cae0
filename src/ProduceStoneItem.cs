/*
 * Item cell for gems and fragments that picks its background from the gem level, shows the bag
 * count, and reports its item id to an optional click callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ProduceStoneItem : CommonItemBase
{
    [SerializeField]
    Text m_Quantity;

    [SerializeField]
    Image m_Bg;

    [SerializeField]
    Sprite[] m_BgSprites;

    Action<int> m_ClickAction;

    int m_Level;


    public int Level
    {
        get
        {
            return m_Level;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(int itemId, bool isDebris, bool showCount, Action<int> clickAc)
    {
        m_ClickAction = clickAc;
        base.InitItem(itemId, false, false);

        // Fragments use background sprite 4, and for them m_Level and the count text are not
        // updated, so they keep earlier values.
        if (isDebris)
        {
            m_Bg.sprite = m_BgSprites[4];
        }
        else
        {
            //设置背景的状态
            StaticData.JewelConf conf = BuildData.Instance.GetJewelConfByItemId(itemId);
            if (conf != null)
            {
                // The sprite index is clamped to the array while Level keeps the raw value; with
                // five sprites, JewelLevel 7 shows sprite 4 and reports 7.
                int level = Mathf.Clamp(conf.JewelLevel, 0, m_BgSprites.Length - 1);
                m_Level = conf.JewelLevel;
                m_Bg.sprite = m_BgSprites[level];
                int currectCount = ItemBagLogic.Instance.GetItemCount(itemId);
                m_Quantity.text = currectCount.ToString();
                m_Quantity.gameObject.SetActive(showCount);
            }
        }
    }

    public void SetItemNum(int count)
    {
        m_Quantity.text = count.ToString();
    }

    public void OnItemClick()
    {
        // With no callback passed to Init, clicks do nothing.
        if (m_ClickAction != null)
        {
            m_ClickAction(ItemStaticData.Id);
        }
    }
}

/*
 * Shows a gem's build chain as four entries ordered from lowest to highest: slot 0 is the fragment
 * and slots 1 to 3 are gem levels 1 to 3. ShowView fills m_ItemIds by walking the chain from the
 * given item, loads the four tags, and turns on the toggle for the item's level. ClickToggle then
 * reads m_ItemIds to open the fragment source view for toggle 0 or the synthesis view for a higher
 * level. Item updates and synthesis responses refresh the open synthesis view and the tag counts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using StaticData;

public class StoneSelectView : MonoBehaviour
{
    [SerializeField]
    GameObject m_ToggleParent;          //当toggle全部关闭的时候父物体取消激活

    [SerializeField]
    List<Toggle> m_Toggles;             //一次制作

    [SerializeField]
    GemstoneTagItem[] m_StoneTags;      //制作的宝石

    [SerializeField]     
    ItemGetWayView m_DebrisView;        //碎片制作

    [SerializeField]
    SynthetizeGemstoneView m_SynView;   //宝石的制作

    [SerializeField]
    BuildUIControl m_BuildControl;


    //只关心itemId
    int[] m_ItemIds = new int[4];      //当前界面显示的东西，从低到高排序


    /// <summary>
    /// 显示某一个碎片的制作链
    /// </summary>
    /// <param name="itemId"></param>
    public void ShowView(int itemId)
    {
        int index;

        //1.判断这个item的等级
        JewelConf conf = BuildData.Instance.GetJewelConfByItemId(itemId);
        // An item with no gem config is accepted only if it is a chain node, which is marked with
        // index -1; otherwise a cannot-synthesize tip shows.
        if (conf == null)
        {
            StoneNode syNode = BuildData.Instance.GetNodeByItemId(itemId);
            if (syNode != null)
            {
                index = -1;
            }
            else
            {
                CommonUI.Instance.TipsBox.ShowOKTipsBox(new TipsBoxContent(SystemTips.GetTipsContent("Produce_CannotSynthetize"), string.Empty));
                return;
            }
        }
        else
        {
            index = conf.JewelLevel;
            // A level-0 gem has no chain to show, so the detail view opens instead.
            if (index == 0)
            {
                m_BuildControl.ShowDetailView(itemId);
                return;
            }
        }

        // Each lookup moves one step through the chain: ParentId goes up one level and needId goes
        // down one level, filling m_ItemIds on both sides of the starting item; slots no lookup
        // reaches stay empty (0).
        if (index == -1)
        {
            //如果这个宝石其实是合成的，则向发展链上一次添加
            m_ItemIds = new int[] { itemId, 0, 0, 0 };
            // With index -1 the item sits in the lowest slot, and the upper three slots are filled
            // by following ParentId until a node is missing.
            StoneNode tempNode = BuildData.Instance.GetNodeByItemId(itemId);
            if (tempNode != null)
            {
                m_ItemIds[1] = tempNode.ParentId;
                tempNode = BuildData.Instance.GetNodeByItemId(m_ItemIds[1]);
                if (tempNode != null)
                {
                    m_ItemIds[2] = tempNode.ParentId;
                    tempNode = BuildData.Instance.GetNodeByItemId(m_ItemIds[2]);
                    if (tempNode != null)
                    {
                        m_ItemIds[3] = tempNode.ParentId;
                    }
                }
            }
        }
        else if (index == 1)
        {
            //如果这个宝石是碎片
            m_ItemIds = new int[] { 0, conf.ItemId, 0, 0 };
            // For a level-1 gem, one node gives both its fragment (needId) and its level-2 parent,
            // and a second lookup gives level 3.
            StoneNode tempNode = BuildData.Instance.GetNodeByItemId(m_ItemIds[1]);
            if (tempNode != null)
            {
                m_ItemIds[0] = tempNode.needId;
                m_ItemIds[2] = tempNode.ParentId;
                if (tempNode != null)
                {
                    tempNode = BuildData.Instance.GetNodeByItemId(m_ItemIds[2]);
                    if (tempNode != null)
                    {
                        m_ItemIds[3] = tempNode.ParentId;
                    }
                }
            }
        }
        else if (index == 2)
        {
            m_ItemIds = new int[] { 0, 0, conf.ItemId, 0 };
            // A level-2 gem steps up once through ParentId and down twice through needId.
            StoneNode tempNode = BuildData.Instance.GetNodeByItemId(m_ItemIds[2]);
            if (tempNode != null)
            {
                m_ItemIds[1] = tempNode.needId;
                m_ItemIds[3] = tempNode.ParentId;
                tempNode = BuildData.Instance.GetNodeByItemId(m_ItemIds[1]);
                if (tempNode != null)
                {
                    m_ItemIds[0] = tempNode.needId;
                }
            }
        }
        else if (index == 3)
        {
            m_ItemIds = new int[] { 0, 0, 0, conf.ItemId };
            // A level-3 gem steps down three times; if its own node is missing, slots 0 to 2 stay
            // 0.
            StoneNode tempNode = BuildData.Instance.GetNodeByItemId(m_ItemIds[3]);
            if (tempNode != null)
            {
                m_ItemIds[2] = tempNode.needId;
                tempNode = BuildData.Instance.GetNodeByItemId(m_ItemIds[2]);
                if (tempNode != null)
                {
                    m_ItemIds[1] = tempNode.needId;
                    tempNode = BuildData.Instance.GetNodeByItemId(m_ItemIds[1]);
                    if (tempNode != null)
                    {
                        m_ItemIds[0] = tempNode.needId;
                    }
                }


            }
        }
        else
        {
            
            // Gem levels above 3 have no slot in the four-entry chain.
            CommonUI.Instance.TipsBox.ShowOKTipsBox(new TipsBoxContent(SystemTips.GetTipsContent("Produce_CannotSynthetize"), string.Empty));
            return;
        }


        //加载材料
        for (int i = 0; i < m_StoneTags.Length; i++)
        {
            // Only the first tag is drawn as a fragment, and clicking any tag opens quick buy for
            // its item.
            bool isDebris = false;
            if (i == 0) { isDebris = true; }
            m_StoneTags[i].Init(m_ItemIds[i], isDebris, m_BuildControl.ShowQuickBuyView);
        }

        //初始化toggle位置
        int selectIndx = Mathf.Clamp(index, 0, m_Toggles.Count - 1);
        InitToggle(selectIndx);
        gameObject.SetActive(true);
    }


    public void HideView()
    {
        gameObject.SetActive(false);
      
    }

    public void OnClickClose()
    {
        HideView();
    }

    public void ClickToggle(Toggle toggle)
    {
        if (toggle.isOn)
        {
            // A toggle's position in the list matches its m_ItemIds slot; a toggle that is not in
            // the list or sits past index 3 is logged and ignored.
            int index = m_Toggles.IndexOf(toggle);
            if (index < 0 || index > 3)
            {
                GlobalFunc.LogError("stone select index is error " + index);
                return;
            }

            if (index == 0)
            {
                m_DebrisView.ShowUI(m_ItemIds[index]);
                m_SynView.HideView();
            }
            else
            {
                m_DebrisView.HideUI();
                m_SynView.ShowView(m_ItemIds[index]);
            }
        }
    }

    #region 刷新界面的有关事件

    /// <summary>
    /// 道具更新的时候调用
    /// </summary>
    public void OnUpdateItemNtf()
    {
        // Only an active synthesis view is rebuilt, because its ShowView would otherwise make a
        // hidden view visible.
        if (m_SynView.gameObject.activeInHierarchy)
        {
            m_SynView.UpdateItems();
        }

        //道具的数量更新了，刷新顶部显示的数量。
        for (int i = 0; i < m_StoneTags.Length; i++)
        {
            m_StoneTags[i].RefreshQuantity();
        }
    }

    /// <summary>
    /// 宝石制作的时候
    /// </summary>
    public void OnHandleSynthesizeJewelRsp()
    {
        if (m_SynView.gameObject.activeInHierarchy)
        {
            m_SynView.OnHandleSynthesizeJewelRsp();
        }
        //道具的数量更新了，刷新顶部显示的数量。
        for (int i = 0; i < m_StoneTags.Length; i++)
        {
            m_StoneTags[i].RefreshQuantity();
        }
    }


    #endregion


    private void InitToggle(int toggleIndex)
    {
        m_ToggleParent.SetActive(false);
        // Every toggle is cleared before the chosen one is set, so exactly one ends up on;
        // toggleIndex must be within m_Toggles.
        for (int i = 0; i < m_Toggles.Count; i++)
        {
            m_Toggles[i].isOn = false;
        }

        m_Toggles[toggleIndex].isOn = true;
         m_ToggleParent.SetActive(true);
    }




}

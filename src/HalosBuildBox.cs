/*
 * Drives the halo build box: ShowView lays out the materials that a ProduceItemConf costs, the
 * build button checks the bag and sends a ProduceHalosReq, and bag updates refresh the counts
 * shown. m_Slots and m_Stones are parallel arrays; their first Length-1 entries hold cost
 * materials and the last entry holds the prerequisite item. ShowView stores the config id and cost
 * list that OnClickBuildBtn and CheckStones read later, so it must run before a build.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Protocols;

/// <summary>
/// 制作头环的界面，一个制作箱
/// </summary>
public class HalosBuildBox : MonoBehaviour
{
    [SerializeField]
    GameObject[] m_Slots;          //顺序制作的槽位(插槽)

    [SerializeField]
    SynthetizeMaterialItem[] m_Stones;    //所需要的宝石

    [SerializeField]
    CommonItemBase m_Halos;              //最后要制作的东西

    [SerializeField]
    Text m_HalosName;               //头环的名称

    [SerializeField]
    Text m_Gorgeous;               //头环的绚丽度

    [SerializeField]
    BuildUIControl m_BuildControl;

    //一份制作清单
    List<StaticData.CostItem> m_MyCostItemList;
    int m_ConfigId;
    #region 不有中间状态值的事件

    /// <summary>
    /// 收到更新道具的消息
    /// </summary>
    public void OnUpdateItemNtf()
    {
        // Stones whose item was never set up have no static data and are skipped.
        for (int i = 0; i < m_Stones.Length; i++)
        {
            if (m_Stones[i].ItemStaticData != null)
            {
                int currectCount = ItemBagLogic.Instance.GetItemCount(m_Stones[i].ItemStaticData.Id);
                m_Stones[i].SetItemNum(currectCount);
            }

        }
    }

    /// <summary>
    /// 点击制作箱的关闭按钮
    /// </summary>
    public void OnClickCloseBtn()
    {
        HideView();
    }


    #endregion

    public void ShowView(StaticData.ProduceItemConf conf)
    {
        m_ConfigId = conf.Id;
        m_Halos.InitItem(conf.ItemId, true, true);
        m_Halos.SetViewVisible(true);
        m_HalosName.text = m_Halos.ItemStaticData.Name;

        StaticData.HalosGorgeousConf gorgeousConf = BuildLogic.Instance.GetHaloCorgeousByItemId(conf.ItemId);
        if (m_Gorgeous != null && gorgeousConf != null)
        {
            m_Gorgeous.text = gorgeousConf.Gorgeous.ToString();
        }
        else if (m_Gorgeous != null)
        {
            m_Gorgeous.text = "0";
        }

        //初始化-
        Dictionary<int, StaticData.CostItem> costItems = conf.GetCosteItem();
        // Cost keys are slot numbers starting at 1, so key 1 goes to slot 0 and key 2 to slot 1; a
        // slot with no key is hidden, and a key with no matching slot is not shown.
        List<int> keys = new List<int>(costItems.Keys);
        m_MyCostItemList = new List<StaticData.CostItem>(costItems.Values);

        for (int i = 0; i < m_Slots.Length - 1; i++)
        {
            int index = i + 1;
            if (keys.IndexOf(index) >= 0)
            {
                m_Slots[i].SetActive(true);

                int currectCount = ItemBagLogic.Instance.GetItemCount(costItems[index].item_id);
                // Clicking a material opens the synthesis view for it through
                // m_BuildControl.ShowSynView.
                m_Stones[i].Init(costItems[index].item_id, costItems[index].item_num, m_BuildControl.ShowSynView);
                m_Stones[i].SetItemNum(currectCount);
                m_Stones[i].SetViewVisible(true);
            }
            else
            {
                m_Slots[i].SetActive(false);
                m_Stones[i].SetViewVisible(false);
            }
        }

        // A positive NeedPreGoodsId takes the last slot with a need of 1 and no click action;
        // otherwise that slot is hidden.
        if (conf.NeedPreGoodsId > 0)
        {
            m_Slots[m_Slots.Length - 1].gameObject.SetActive(true);
            int currectCount = ItemBagLogic.Instance.GetItemCount(conf.NeedPreGoodsId);
            m_Stones[m_Stones.Length - 1].Init(conf.NeedPreGoodsId, 1, null);
            m_Stones[m_Stones.Length - 1].SetItemNum(currectCount);
            m_Stones[m_Stones.Length - 1].SetViewVisible(true);
        }
        else 
        {
            m_Slots[m_Slots.Length - 1].gameObject.SetActive(false);
            m_Stones[m_Stones.Length - 1].SetViewVisible(false);
        }

     
        gameObject.SetActive(true);
    }


    public void HideView()
    {
        for (int i = 0; i < m_Stones.Length; i++)
        {
            m_Stones[i].SetViewVisible(false);
        }
        m_Halos.SetViewVisible(false);
        gameObject.SetActive(false);
    }

    //点击制作按钮
    public void OnClickBuildBtn()
    {
        //先判断材料是否足够
        if (CheckStones())
        {
            // The request carries only the config id; the box hides and a wait spinner runs until
            // CMD_PRODUCE_HALOS_RSP arrives.
            ProduceHalosReq req = new ProduceHalosReq();
            req.id = m_ConfigId;
            ClientNet.SendMessage(req);
            HideView();
            CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_PRODUCE_HALOS_RSP);
        }
        else
        {
            //制作材料不足够
            CommonUI.Instance.TipsBox.ShowOKTipsBox(new TipsBoxContent(SystemTips.GetTipsContent("Build_StonesNotEnough"), string.Empty, null), null);
        }
    }

    public void OnClickClose()
    {
        HideView();
    }

    private bool CheckStones()
    {
        // If no cost list has been recorded yet, the check passes.
        if (m_MyCostItemList == null) { return true; }

        // The bag must cover each cost entry, and the first shortfall fails the check, for example
        // 3 owned against 4 needed.
        for (int i = 0; i < m_MyCostItemList.Count; i++)
        {
            int currectCount = ItemBagLogic.Instance.GetItemCount(m_MyCostItemList[i].item_id);
            if (currectCount < m_MyCostItemList[i].item_num)
            {
                return false;
            }
        }
        return true;
    }

}

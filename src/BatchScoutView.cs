/*
 * A batch-scout panel that lets the player choose how many times to scout a guild boss, shows what
 * that many scouts cost and gain, and sends the request. ShowVeiw loads the phase config for the
 * scout type and assigns Count; the Count setter clamps the value and redraws the buttons and
 * texts. The +, - and max buttons only reassign Count. Confirming goes through a cost prompt,
 * CheckCostYes and then ScoutReq, and each step reads the count back from the count label.
 */
using System.Collections.Generic;
using Protocols;
using StaticData;
using UnityEngine;
using UnityEngine.UI;

public class BatchScoutView : MonoBehaviour
{
    //减少按钮
    [SerializeField]
    private Button m_DecreaseBtn;
    //增加按钮
    [SerializeField]
    private Button m_IncreaseBtn;
    //召唤次数
    [SerializeField]
    private Text m_CountText;
    //消耗Text
    [SerializeField]
    private Text m_ScoutCostText;
    //获得Text
    [SerializeField]
    private Text m_ScoutGainText;

    /// <summary>
    /// Phase config for the current scout type, loaded in ShowVeiw. It supplies the reward item,
    /// the pay type and the per-scout cost used by Count and by the confirm chain.
    /// </summary>
    private GuildBossScountPhaseConf m_GuildBossScountPhaseConf;
    //召唤界面的召唤类型
    private int m_ScoutType;
    //召唤次数
    private int m_Count = -1;

    //可批量召唤唤最大次数
    private int m_TotalCount = 99;

    private int Count
    {
        get { return m_Count; }
        // Clamps the value, sets the two buttons to match and redraws the count, gain and cost
        // texts. With m_TotalCount 99: 0 becomes 1 with decrease disabled, 50 stays 50 with both
        // buttons on, and 150 becomes 99 with increase disabled. A limit of 1 also disables
        // increase.
        set
        {
            // A non-positive limit disables both buttons and forces 0, which makes the displayed
            // cost 0.
            if (m_TotalCount <= 0)
            {
                m_DecreaseBtn.interactable = false;
                m_IncreaseBtn.interactable = false;
                m_Count = 0;
            }
            else if(value <= 1)
            {
                m_DecreaseBtn.interactable = false;
                m_IncreaseBtn.interactable = m_TotalCount != 1;
                m_Count = 1;
            }
            else if (value > 1 && value < m_TotalCount)
            {
                m_DecreaseBtn.interactable = true;
                m_IncreaseBtn.interactable = true;
                m_Count = value;
            }
            else if (value >= m_TotalCount)
            {
                m_DecreaseBtn.interactable = true;
                m_IncreaseBtn.interactable = false;
                m_Count = m_TotalCount;
            }
            m_CountText.text = m_Count.ToString();

            // Only the first reward item is shown. The gain text keeps its old value when the list
            // is empty or the item has no static data.
            List<GameResourceItem> gameResourceItemInfoList = m_GuildBossScountPhaseConf.GetRewardGameResourceItem();
            if (gameResourceItemInfoList.Count > 0)
            {
                SpecialItemResStaticData specialItemResStaticData = StaticDataVisitor.
                    Instance.GetDataById<SpecialItemResStaticData>(gameResourceItemInfoList[0].ItemId);
                if (specialItemResStaticData != null)
                {
                    m_ScoutGainText.text = SystemTips.GetTipsContent("GuildBoss_BatchScoutGain",
                        specialItemResStaticData.Res,
                        gameResourceItemInfoList[0].ItemCount.ToString(),
                        m_GuildBossScountPhaseConf.AddScountNum.ToString());
                }
            }

            GameResourceTypes gameResourceTypes = ItemBagLogic.Instance.GetMoneyTypeByPayType(
                (EPayType) m_GuildBossScountPhaseConf.PayType);
            if (gameResourceTypes != GameResourceTypes.Invalid)
            {
                SpecialItemResStaticData specialItemResStaticData = StaticDataVisitor.
                    Instance.GetDataById<SpecialItemResStaticData>((int)gameResourceTypes);
                if (specialItemResStaticData != null)
                {
                    // The count is parsed from the label just written, so it equals m_Count. For
                    // example, CostMoneyNum 10 and a count of 5 give a cost of 50.
                    int num = m_GuildBossScountPhaseConf.CostMoneyNum*int.Parse(m_CountText.text);
                    m_ScoutCostText.text = SystemTips.GetTipsContent("GuildBoss_BatchScoutCost",
                        specialItemResStaticData.Res + "*" + num);
                }
            }
        }
    }

    public void ShowVeiw(int scoutType, int count = 1)
    {
        // The conf must be assigned before Count, because the Count setter dereferences it.
        m_GuildBossScountPhaseConf = GuildBossLogic.Instance.GetScoutPhaseConf(scoutType);
        m_ScoutType = scoutType;
        Count = count;
        gameObject.SetActive(true);
    }

    public void HideView()
    {
        gameObject.SetActive(false);
    }

    public void OnDecreaseBtnClick()
    {
        // Out-of-range results are left to the Count setter to clamp, so these handlers need no
        // bounds checks.
        Count = Count - 1;
    }

    public void OnIncreaseBtnClick()
    {
        Count = Count + 1;
    }

    public void OnMaxBtnClick()
    {
        Count = m_TotalCount;
    }

    public void OnConfirmBtnClick()
    {
        int count;
        // The count comes from the label. Nothing happens if it fails to parse, the conf is
        // missing, the pay type maps to Invalid or the currency has no static data.
        bool isSuccess = int.TryParse(m_CountText.text, out count);
        if (isSuccess && m_GuildBossScountPhaseConf != null)
        {
            GameResourceTypes gameResourceTypes = ItemBagLogic.Instance.GetMoneyTypeByPayType(
            (EPayType)m_GuildBossScountPhaseConf.PayType);
            if (gameResourceTypes != GameResourceTypes.Invalid)
            {
                SpecialItemResStaticData specialItemResStaticData = StaticDataVisitor.
                    Instance.GetDataById<SpecialItemResStaticData>((int)gameResourceTypes);
                if (specialItemResStaticData != null)
                {
                    int num = m_GuildBossScountPhaseConf.CostMoneyNum*int.Parse(m_CountText.text);
                    string strCostTip = SystemTips.GetTipsContent("GuildBoss_ScoutCost", specialItemResStaticData.Res,
                        num.ToString());
                    // Yes calls CheckCostYes with m_ScoutType as its data object, which is cast
                    // back to int there.
                    CommonUI.Instance.TipsBox.ShowYesNoTipsBox(new TipsBoxContent(strCostTip, string.Empty),
                        CheckCostYes, m_ScoutType);
                }
            }
        }
    }
    private void CheckCostYes(object data)
    {
        int scoutType = (int)data;
        GameResourceTypes gameResourceTypes = ItemBagLogic.Instance.GetMoneyTypeByPayType(
            (EPayType) m_GuildBossScountPhaseConf.PayType);
        if (gameResourceTypes != GameResourceTypes.Invalid)
        {
            int num = m_GuildBossScountPhaseConf.CostMoneyNum*int.Parse(m_CountText.text);
            // Only Coupon payment is checked against the bag. A shortfall shows a NotEnoughCoupon
            // yes/no box whose yes still leads to ScoutReq; any other currency sends at once.
            if (gameResourceTypes == GameResourceTypes.Coupon && ItemBagLogic.Instance.GetResCount((short) gameResourceTypes) < num)
            {
                CommonUI.Instance.TipsBox.ShowYesNoTipsBox(new TipsBoxContent(SystemTips.GetTipsContent("NotEnoughCoupon"), string.Empty),
                    ScoutReq, scoutType);
            }
            else
            {
                ScoutReq(scoutType);
            }

        }
    }

    private void ScoutReq(object data)
    {
        int scoutType = (int) data;
        // Starts waiting on the scout response ID, sends the displayed count as times, then hides
        // the panel.
        CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_GUILDBOSS_PLAYER_SCOUNT_RSP);
        GuildBossPlayerScountReq guildBossPlayerScountReq = new GuildBossPlayerScountReq();
        guildBossPlayerScountReq.RoleId = GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId;
        guildBossPlayerScountReq.ScountType = scoutType;
        guildBossPlayerScountReq.times = int.Parse(m_CountText.text);
        ClientNet.SendMessage(guildBossPlayerScountReq);
        HideView();
    }

    public void OnCloseBtnClick()
    {
        HideView();
    }
}

/*
 * Single-gem synthesis panel: it shows the target gem and its material, lets the player pick a
 * count up to what the material allows, prices that count with a VIP discount, and sends a
 * SynthesizeJewelReq. ShowView stores the target config and the count bound that the regulator
 * callbacks and price setter read later, so it must run first. The add, reduce and max callbacks
 * change the price through CostMoneyQuantity, whose setter recomputes the discount and the button
 * state. UpdateItems and the synthesis response both rebuild the panel from the stored target,
 * which also resets the count.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using StaticData;

public class SynthetizeGemstoneView : MonoBehaviour
{

    [SerializeField]
    Text m_NeedMoneyQuantity;                   //需要的钱

    [SerializeField]
    Text m_AfterReduceMoneyQuantity;          //VIP减免之后需要的钱

    [SerializeField]
    Image m_CostMoneyImg;                                           //制作的消耗用的

    [SerializeField]
    Sprite[] m_MoneySprites;

    [SerializeField]
    Button m_SynthetizeBtn;                     //合成按钮

    [SerializeField]
    GameObject m_ReduceObj;                     //是否显示减免信息

    [SerializeField]
    Image m_VipImage;                           //vip的图片信息

    [SerializeField]
    ProduceStoneItem m_TargetItem;                  //要合成的宝石

    [SerializeField]
    ProduceStoneItem m_NeedItem;                    //所需要的宝石(碎片)

    [SerializeField]
    Text m_NeedQuantity;          //需要材料数量

    [SerializeField]
    FigureRegulator m_Regulator;    //数量调节器

    /// <summary>
    /// 当前宝石需要的钱
    /// </summary>
    long m_CostMoneyQuantity;

    /// <summary>
    /// vip减免之后需要的钱
    /// </summary>
    long m_RedueceMoneyQuantity;

    JewelConf m_TargetConf;
    StoneNode m_NeedNode;
    int m_MaxCount;

    //当前需要的钱
    public long CostMoneyQuantity
    {
        get
        {
            return m_CostMoneyQuantity;
        }
        set
        {
            m_CostMoneyQuantity = value;
            m_NeedMoneyQuantity.text = m_CostMoneyQuantity.ToString();
            int reduceValue = 0;
            if (GamePlayer.MainPlayer.PlayerAttr.AttrData.IsVip)
            {
                reduceValue = VipLogic.Instance.GetReduceConsumptionByVipLevel(GamePlayer.MainPlayer.PlayerAttr.AttrData.VipLevel);
            }

            //是否显示减免金额
            m_ReduceObj.SetActive(reduceValue > 0);
            if (reduceValue > 0)
            {
                m_VipImage.sprite = CommonUI.Instance.GetVipSmallSprite(GamePlayer.MainPlayer.PlayerAttr.AttrData.IsVip, GamePlayer.MainPlayer.PlayerAttr.AttrData.VipLevel);
                m_VipImage.SetNativeSize();
            }

            // Integer arithmetic truncates: a cost of 15 with a discount of 10 gives 90 * 15 / 100
            // = 13.
            m_RedueceMoneyQuantity = (100 - reduceValue) * m_CostMoneyQuantity / 100;

            m_AfterReduceMoneyQuantity.text = m_RedueceMoneyQuantity.ToString();

            SetSynBtnState();
        }
    }

    public void ShowView(int itemId)
    {
        bool isDebris = false;
        m_TargetConf = BuildData.Instance.GetJewelConfByItemId(itemId);
        // Money types 1 to 3 pick sprites 0 to 2, and any other type is clamped into that range.
        int index = Mathf.Clamp(m_TargetConf.CostdMoneyType - 1, 0, 2);
        m_CostMoneyImg.sprite = m_MoneySprites[index];

        // Gems at level 1 or below are made from fragments, so the material cell uses the fragment
        // background.
        if (m_TargetConf.JewelLevel > 1)
        {
            isDebris = false;
        }
        else
        {
            isDebris = true;
        }

        StoneNode needNode = BuildData.Instance.GetNodeByItemId(itemId);
        if (needNode == null)
        {
            GlobalFunc.LogError("StoneNodeList no exist this itemId  " + itemId);
            return;
        }
        m_NeedNode = needNode;
        m_TargetItem.Init(itemId, false, false, null);
        int needId = needNode.needId;
        int needCount = needNode.needCount;
        int currectCount = ItemBagLogic.Instance.GetItemCount(needId);
        int max = 0;
        int defaultNum = 0;
        // The bound is owned divided by needed, rounded down, so 7 owned at 3 each gives 2; a need
        // of 0 or nothing owned gives 0, and the starting count is 1 only when at least one
        // synthesis is possible.
        if (currectCount > 0 && needCount > 0)
        {
            max = currectCount / needCount;
        }
        if (max > 0)
        {
            defaultNum = 1;
        }

        m_NeedItem.Init(needId, isDebris, false, null);

        // The material count is green when the bag holds enough for one synthesis and red
        // otherwise.
        if (currectCount >= needCount)
        {
            m_NeedQuantity.text = "<color=#00FF00FF>" + currectCount + "</color>/" + needCount;
        }
        else
        {
            m_NeedQuantity.text = "<color=red>" + currectCount + "</color>/" + needCount;
        }

        m_Regulator.Init(defaultNum, 0, max, 1,OverFlowTipFunc,AddFunc,ReduceFunc,MaxFunc);

        // The price starts at the starting count times the unit price, which matches the
        // regulator.
        CostMoneyQuantity = defaultNum * m_TargetConf.CostdMoneyNum;
        m_MaxCount = max;
        gameObject.SetActive(true);
    }


    public void HideView()
    {
        gameObject.SetActive(false);
    }

    public void OnHandleSynthesizeJewelRsp()
    {
        // After a synthesis the panel is rebuilt from fresh bag counts before the success tip
        // shows.
        ShowView(m_TargetConf.ItemId);
        CommonUI.Instance.TipsBox.ShowOKTipsBox(new TipsBoxContent(SystemTips.GetTipsContent("Build_SynthesizeSuccess"), string.Empty));
    }

    public void UpdateItems()
    {
        ShowView(m_TargetConf.ItemId);
    }
  

    //单次合成的价格改变时，
    public void SetReserveItemDic(bool addOrReduce=true)
    {
        // Add and reduce each move the price by one unit price, matching a one-step change in the
        // count.
        if (addOrReduce)
        {
            CostMoneyQuantity += m_TargetConf.CostdMoneyNum;
        }
        else
        {
            CostMoneyQuantity -= m_TargetConf.CostdMoneyNum;
        }

    }

    void RefreshData()
    {

    }


    private void SetSynBtnState()
    {
        int moneyType = m_TargetConf.CostdMoneyType;
        long playerMoney = 0;

        // Types 1, 2 and 3 read CurrencyG, CurrencyM and Coupon; any other type counts as 0 money
        // held.
        if (moneyType == 1)
        {
            playerMoney = GamePlayer.MainPlayer.PlayerAttr.AttrData.CurrencyG;
        }
        else if (moneyType == 2)
        {
            playerMoney = GamePlayer.MainPlayer.PlayerAttr.AttrData.CurrencyM;
        }
        else if (moneyType == 3)
        {
            playerMoney = GamePlayer.MainPlayer.PlayerAttr.AttrData.Coupon;
        }

        // Too little money turns both labels red and disables the button; otherwise the button is
        // enabled only for a positive total, so a total of 0 also leaves it disabled.
        if (m_RedueceMoneyQuantity > playerMoney)
        {
            m_NeedMoneyQuantity.color = new Color(255 / 255.0f, 0 / 255.0f, 0 / 255.0f);
            m_AfterReduceMoneyQuantity.color = new Color(255 / 255.0f, 0 / 255.0f, 0 / 255.0f);
            m_SynthetizeBtn.interactable = false;
        }
        else
        {
            m_SynthetizeBtn.interactable = m_RedueceMoneyQuantity > 0;
            float normalValue = 202 / 255.0f;
            m_NeedMoneyQuantity.color = new Color(normalValue, normalValue, normalValue);
            m_AfterReduceMoneyQuantity.color = new Color(normalValue, 77 / 255.0f, 1 / 255.0f);
        }
    }

    #region 按钮

    public void OnClickSynthetizeBtn()
    {
        Dictionary<int, int> reserveItemDic = new Dictionary<int, int>();
        // The request maps the target config id to the regulator count, and a wait spinner then
        // runs until CMD_SYNTHRSIZE_JEWEL_RSP arrives.
        reserveItemDic.Add(m_TargetConf.Id, m_Regulator.Quantity);
        Protocols.SynthesizeJewelReq req = new Protocols.SynthesizeJewelReq();
        req.id_dict = reserveItemDic;
        ClientNet.SendMessage(req);

        CommonUI.Instance.NetWaitControl.StartWaiting(Protocols.ProtoID.CMD_SYNTHRSIZE_JEWEL_RSP);
    }

    void OverFlowTipFunc(bool isUp)
    {
        // When isUp is true the over-maximum tip shows; otherwise the under-minimum tip shows.
        if (isUp)
        {
            CommonUI.Instance.TipsBox.ShowOKTipsBox(new TipsBoxContent(SystemTips.GetTipsContent("Produce_OverflowMax"), string.Empty));
        }
        else
        {
            CommonUI.Instance.TipsBox.ShowOKTipsBox(new TipsBoxContent(SystemTips.GetTipsContent("Produce_OverflowMin"), string.Empty));
        }
    }

    void AddFunc()
    {
        SetReserveItemDic();
    }

    void ReduceFunc()
    {
        SetReserveItemDic(false);
    }

    void MaxFunc()
    {
        // Max sets the price straight from the stored bound instead of stepping it.
        CostMoneyQuantity = m_TargetConf.CostdMoneyNum * m_MaxCount;
    }

    #endregion

}

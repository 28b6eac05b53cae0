using Protocols;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The production window: the halo list, the gem chain with its synthesis, the item detail and the
/// halo build box. Synthesis and halo build replies and bag updates go on to the views.
/// </summary>
public class BuildUIControl : UIWindow
{
    [SerializeField]
    TryOnHaloView m_TryOnHaloView;

    [SerializeField]
    StoneSelectView m_StoneSelectView;

    [SerializeField]
    ProduceDetailView m_DetailView;

    [SerializeField]
    HalosBuildBox m_BuildBox;

    protected override void OnDoEnable()
    {
        AttachUIMsgProcessor((ushort)ProtoID.CMD_SYNTHRSIZE_JEWEL_RSP, OnSynthesizeJewelRsp);
        AttachUIMsgProcessor((ushort)ProtoID.CMD_ITEM_UPDATE_NTF, OnItemUpdateNtf);
        AttachUIMsgProcessor((ushort)ProtoID.CMD_PRODUCE_HALOS_RSP, OnProduceHalosRsp);
    }

    protected override void OnDoDisable()
    {
        DetachUIMsgProcessor((ushort)ProtoID.CMD_SYNTHRSIZE_JEWEL_RSP);
        DetachUIMsgProcessor((ushort)ProtoID.CMD_ITEM_UPDATE_NTF);
        DetachUIMsgProcessor((ushort)ProtoID.CMD_PRODUCE_HALOS_RSP);
    }

    protected override void ReadyToShow(object uiData)
    {
        m_TryOnHaloView.ShowView();
    }

    public void ShowSynView(int itemId)
    {
        m_StoneSelectView.ShowView(itemId);
    }

    public void ShowDetailView(int itemId)
    {
        m_DetailView.ShowView(itemId);
    }

    // Only an item that a mall good sells can be bought: the box names it and the good's first
    // price, and Yes buys one.
    public void ShowQuickBuyView(int itemId)
    {
        MomoGoods good = MomoMallData.Instance.GetMomoGoodByItemId(itemId);
        if (good != null)
        {
            string name = GlobalFunc.GetStaticDataById<StaticData.ItemStaticData>(itemId).Name;
            CommonUI.Instance.TipsBox.ShowYesNoTipsBox(
                new TipsBoxContent(SystemTips.GetTipsContent("Build_QuickBuyTip", name, good.listTimerOrCountData[0].price.ToString()), string.Empty),
                () => ShoppingCartLogic.Instance.OnQuickBuyItem(itemId));
        }
    }

    public void OnClickClose()
    {
        UIManager.HideUI(WndID);
    }

    void OnSynthesizeJewelRsp(Protocol protocol)
    {
        m_StoneSelectView.OnHandleSynthesizeJewelRsp();
    }

    void OnItemUpdateNtf(Protocol protocol)
    {
        m_StoneSelectView.OnUpdateItemNtf();
        m_BuildBox.OnUpdateItemNtf();
    }

    // The made halo came with the bag update before this reply.
    void OnProduceHalosRsp(Protocol protocol)
    {
        m_TryOnHaloView.RefreshMaxTags();
        CommonUI.Instance.TipsBox.ShowOKTipsBox(new TipsBoxContent(SystemTips.GetTipsContent("Build_ProduceHalosSuccess"), string.Empty));
    }
}

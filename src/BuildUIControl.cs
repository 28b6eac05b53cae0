using Protocols;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The production window: the halo list, the gem chain with its synthesis, the item detail and the
/// halo build box. Synthesis replies and bag updates go on to the views.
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
    }

    protected override void OnDoDisable()
    {
        DetachUIMsgProcessor((ushort)ProtoID.CMD_SYNTHRSIZE_JEWEL_RSP);
        DetachUIMsgProcessor((ushort)ProtoID.CMD_ITEM_UPDATE_NTF);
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

    // Only an item that a mall good sells can be bought.
    public void ShowQuickBuyView(int itemId)
    {
        if (MomoMallData.Instance.GetMomoGoodByItemId(itemId) != null)
        {
            ShoppingCartLogic.Instance.OnQuickBuyItem(itemId);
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
}

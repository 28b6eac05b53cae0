using StaticData;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The VIP panel, a CommonUI part; it opens on its daily reward page, or on its fairy page (a tile
/// per SpecialFairy row) when VipLogic.ShowAction asks for the fairies.
/// </summary>
public class VipControl : MonoBehaviour
{
    [SerializeField]
    private VipDailyRewardInfo m_DailyRewardInfo;
    [SerializeField]
    private GameObject m_FairyPage;
    [SerializeField]
    private VipFairyAdBaseElem m_FairyTilePrefab;
    [SerializeField]
    private Button m_CloseBtn;

    public void ShowUI(Transform parentTran = null, object uiData = null, bool top = false)
    {
        // Without a window the panel goes back under CommonUI, out of a window that had it before.
        transform.SetParent(parentTran != null ? parentTran : CommonUI.Instance.GetTransform(), false);
        if (top)
        {
            transform.SetAsLastSibling();
        }
        gameObject.SetActive(true);
        // The action holds for this opening only, so the entry opens on the daily reward page.
        bool showFairy = VipLogic.Instance.ShowAction == EVipUIActionType.VipFairy;
        VipLogic.Instance.ShowAction = EVipUIActionType.Recharge;
        m_DailyRewardInfo.SetVisible(!showFairy);
        m_FairyPage.SetActive(showFairy);
        if (showFairy)
        {
            RefreshFairyTiles();
        }
    }

    public void HideUI()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Tiles are the fairy page's children, made from the tile prefab as rows need them.
    /// </summary>
    private void RefreshFairyTiles()
    {
        Transform page = m_FairyPage.transform;
        int i = 0;
        foreach (SpecialFairy row in StaticDataVisitor.Instance.GetDataEnumerator<SpecialFairy>())
        {
            if (i == page.childCount)
            {
                Instantiate(m_FairyTilePrefab.gameObject).transform.SetParent(page, false);
            }
            page.GetChild(i++).GetComponent<VipFairyAdBaseElem>().RefreshUI(row.SpecialFairyAD, row.Desc);
        }
    }
}

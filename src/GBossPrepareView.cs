using Protocols;
using UnityEngine;

/// <summary>
/// The guild boss panel in the Scount, Start and Idle phases; it opens the batch scout.
/// </summary>
public class GBossPrepareView : MonoBehaviour
{
    [SerializeField]
    private BatchScoutView m_BatchScoutView;

    private GBossBox m_Parent;

    public void RegisterParent(GBossBox parent)
    {
        m_Parent = parent;
    }

    public void ShowView(GuildBossPrepareOpenUiRsp rsp)
    {
        gameObject.SetActive(true);
    }

    public void HideView(bool bCloseParent)
    {
        gameObject.SetActive(false);

        if (bCloseParent)
        {
            m_Parent.HideView();
        }
    }

    public void RefreshScoutInfo(ScoutInfo scoutInfo, bool bShow)
    {
        gameObject.SetActive(bShow);
    }

    public void OnClickBatchScoutBtn(int scoutType)
    {
        m_BatchScoutView.ShowVeiw(scoutType);
    }
}

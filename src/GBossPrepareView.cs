using Protocols;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The guild boss panel in the Scount, Start and Idle phases: whether the player has bet on a boss,
/// the scout count and countdown, whether the reward is claimed; it opens the batch scout.
/// </summary>
public class GBossPrepareView : MonoBehaviour
{
    [SerializeField]
    private BatchScoutView m_BatchScoutView;

    [SerializeField]
    private GameObject m_BetMark;

    [SerializeField]
    private Text m_ScoutCountText;

    [SerializeField]
    private Text m_CountDownText;

    [SerializeField]
    private GameObject m_RewardGotMark;

    private GBossBox m_Parent;

    private ScoutInfo m_ScoutInfo = new ScoutInfo();

    /// <summary>
    /// The countdown is redrawn every frame because the remaining time keeps changing.
    /// </summary>
    private void Update()
    {
        m_CountDownText.text = m_Parent.GetLeftTime(m_ScoutInfo.EndTime);
    }

    public void RegisterParent(GBossBox parent)
    {
        m_Parent = parent;
    }

    public void ShowView(GuildBossPrepareOpenUiRsp rsp)
    {
        m_BetMark.SetActive(rsp.IsBet);
        m_RewardGotMark.SetActive(rsp.IsGetReward);
        RefreshScoutInfo(rsp.Scout, true);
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
        m_ScoutInfo = scoutInfo;
        m_ScoutCountText.text = scoutInfo.ScoutCount.ToString();
        m_CountDownText.text = m_Parent.GetLeftTime(scoutInfo.EndTime);
        gameObject.SetActive(bShow);
    }

    public void OnClickBatchScoutBtn(int scoutType)
    {
        m_BatchScoutView.ShowVeiw(scoutType);
    }
}

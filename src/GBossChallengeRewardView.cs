/*
 * A reward popup with two tabs, damage rewards and boss-kill rewards, switched by toggles.
 * ShowView fills both panels, resets the toggles to the first tab and brings the popup to the
 * front. OnToggleChange shows the panel for whichever toggle turned on.
 */
using Protocols;
using UnityEngine;
using UnityEngine.UI;

public class GBossChallengeRewardView : MonoBehaviour
{
    [SerializeField]
    private Toggle[] m_RewardGroupToggles;

    [SerializeField]
    private GBossDamageRewardInfo m_DamageRewardInfo;

    [SerializeField]
    private GBossKilledBossRewardInfo m_BossKilledBossRewardInfo;

    public void ShowView(string bossName, GuildBossPlayerOpenStageRewardRsp rsp,int totalDamageValue, bool hasKOBoss)
    {
        m_DamageRewardInfo.ShowView(rsp, totalDamageValue);
        m_BossKilledBossRewardInfo.ShowView(bossName, rsp, hasKOBoss);

        // All toggles are cleared and then the first is set, so the popup always opens on the
        // damage tab. At least one toggle is required.
        for (int i = 0; i < m_RewardGroupToggles.Length; i++)
        {
            m_RewardGroupToggles[i].isOn = false;
        }

        m_RewardGroupToggles[0].isOn = true;

        gameObject.SetActive(true);
        gameObject.transform.SetAsLastSibling();
    }

    public void HideView()
    {
        m_DamageRewardInfo.HideView(true);
        m_BossKilledBossRewardInfo.HideView(true);
        gameObject.SetActive(false);
    }

    public void OnClickCloseBtn()
    {
        HideView();
    }

    public void OnToggleChange(Toggle toggle)
    {
        // Off events are ignored. Toggle 0 selects the damage panel and toggle 1 the killed-boss
        // panel, and at least two toggles are required since index 1 is read.
        if(toggle.isOn)
        {
            m_DamageRewardInfo.gameObject.SetActive(toggle == m_RewardGroupToggles[0]);
            m_BossKilledBossRewardInfo.gameObject.SetActive(toggle == m_RewardGroupToggles[1]);

            if(toggle == m_RewardGroupToggles[0])
            {
                m_DamageRewardInfo.ShowView();
                m_BossKilledBossRewardInfo.HideView(false);
            }
            else if (toggle == m_RewardGroupToggles[1])
            {
                m_BossKilledBossRewardInfo.ShowView();
                m_DamageRewardInfo.HideView(false);
            }
        }
    }
     
}

using Protocols;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The kill reward tab of a stage: the boss's name and whether it is killed.
/// </summary>
public class GBossKilledBossRewardInfo : MonoBehaviour
{
    [SerializeField]
    private Text m_BossNameText;

    [SerializeField]
    private GameObject m_KilledMark;

    public void ShowView(string bossName, GuildBossPlayerOpenStageRewardRsp rsp, bool hasKOBoss)
    {
        m_BossNameText.text = bossName;
        m_KilledMark.SetActive(hasKOBoss);
    }

    public void ShowView()
    {
        gameObject.SetActive(true);
    }

    public void HideView(bool bRelease)
    {
        gameObject.SetActive(false);
    }
}

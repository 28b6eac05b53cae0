using Protocols;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The damage reward tab of a stage: the player's total damage.
/// </summary>
public class GBossDamageRewardInfo : MonoBehaviour
{
    [SerializeField]
    private Text m_TotalDamageText;

    public void ShowView(GuildBossPlayerOpenStageRewardRsp rsp, int totalDamageValue)
    {
        m_TotalDamageText.text = totalDamageValue.ToString();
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

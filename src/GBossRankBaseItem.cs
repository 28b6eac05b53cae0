using Protocols;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of a stage's damage rank; idx is 0-based.
/// </summary>
public class GBossRankBaseItem : MonoBehaviour
{
    [SerializeField]
    private Text m_RankText;

    [SerializeField]
    private Text m_DamageText;

    public void InitElem(int idx, Damager damager)
    {
        m_RankText.text = (idx + 1).ToString();
        m_DamageText.text = damager.DamageValue.ToString();
    }
}

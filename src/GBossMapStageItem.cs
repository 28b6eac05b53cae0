using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A stage on the boss map: its name, its left blood and whether it is the one being fought.
/// </summary>
public class GBossMapStageItem : MonoBehaviour
{
    [SerializeField]
    private Text m_StageNameText;

    [SerializeField]
    private Slider m_Blood;

    [SerializeField]
    private GameObject m_FightingMark;

    public void ShowView(int stageId, int leftBloodPer, int fightingStageId)
    {
        m_StageNameText.text = GBossReportItem.GetBossDifficultStr(stageId);
        m_Blood.value = leftBloodPer / 100f;
        m_FightingMark.SetActive(stageId == fightingStageId);
    }
}

using StaticData;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A stage on the story map (Stage<id>), shown by its name; a click picks the stage (U2U_Drama_ClickStage).
/// </summary>
public class DramaStageItem : MonoBehaviour
{
    [SerializeField] private Button m_Btn;
    [SerializeField] private Text m_TxtName;

    private int m_StageId;

    public void RefreshStage(DramaStageEntry entry)
    {
        m_StageId = entry.Id;
        gameObject.name = "Stage" + entry.Id;
        m_TxtName.text = entry.Name;
        gameObject.SetActive(true);
    }

    public void OnClickStage()
    {
        EventManager.BroadcastU2UEvent("U2U_Drama_ClickStage", m_StageId);
    }
}

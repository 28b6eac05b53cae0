using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Map tab of the story window: the chosen camp's stages; a picked stage (U2U_Drama_ClickStage)
/// opens its dialogue.
/// </summary>
public class DramaMapView : MonoBehaviour
{
    [SerializeField] private Text m_TxtCampName;
    [SerializeField] private DramaDialogureView m_DialogureView;

    public void ShowMapView(int dramaId, int campId)
    {
        m_TxtCampName.text = DramaLogic.Instance.GetDramaCampEntryByCampId(campId).Name;
        gameObject.SetActive(true);
    }

    public void HideMapView()
    {
        gameObject.SetActive(false);
    }

    public void DramaContinue()
    {
        OnClickStage(DramaLogic.Instance.m_CurStageId);
    }

    public void RushContinue(int stageId)
    {
        OnClickStage(stageId);
    }

    public void OnClickStage(int stageId)
    {
        var stageEntry = DramaLogic.Instance.GetStageEntryByStageId(stageId);
        if (stageEntry != null)
        {
            DramaLogic.Instance.m_CurStageId = stageId;
            m_DialogureView.ShowView(stageId, false, (EDramaStageType)stageEntry.StageType);
        }
    }

    private void OnEnable()
    {
        EventManager.AddU2UEventListener<int>("U2U_Drama_ClickStage", OnClickStage);
    }

    private void OnDisable()
    {
        EventManager.RemoveU2UEventListener<int>("U2U_Drama_ClickStage", OnClickStage);
    }
}

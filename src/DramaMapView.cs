/*
 * The story window's map tab. ShowMapView reuses a growing pool of stage items, one per stage of
 * the camp, and hides the spare ones. A click event or a continue call goes to OnClickStage, which
 * checks the stage exists, records it as DramaLogic's current stage, and opens the dialogue view.
 */
using System.Collections.Generic;
using StaticData;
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
    [SerializeField] private DramaStageItem m_PreStageItem;
    [SerializeField] private Transform m_StageItemPTF;

    private readonly List<DramaStageItem> m_StageItems = new List<DramaStageItem>();

    /// <summary>
    /// One item per stage of the camp; items are kept for the next camp, and those it does not
    /// need are hidden.
    /// </summary>
    public void ShowMapView(int dramaId, int campId)
    {
        m_TxtCampName.text = DramaLogic.Instance.GetDramaCampEntryByCampId(campId).Name;
        List<DramaStageEntry> stageList = DramaLogic.Instance.GetStageListByCampId(campId);
        for (int i = 0; i < stageList.Count; i++)
        {
            // A new item is made only when the index reaches the pool size, so the pool never
            // shrinks. For example, with 3 items and a 5-stage camp, items 3 and 4 are created,
            // and a later 2-stage camp hides items 2 to 4.
            if (i == m_StageItems.Count)
            {
                var tempGo = (GameObject)Instantiate(m_PreStageItem.gameObject);
                // Passing false keeps the prefab's local layout under the new parent.
                tempGo.transform.SetParent(m_StageItemPTF, false);
                m_StageItems.Add(tempGo.GetComponent<DramaStageItem>());
            }
            m_StageItems[i].RefreshStage(stageList[i]);
        }
        for (int i = stageList.Count; i < m_StageItems.Count; i++)
        {
            m_StageItems[i].gameObject.SetActive(false);
        }
        gameObject.SetActive(true);
    }

    public void HideMapView()
    {
        gameObject.SetActive(false);
    }

    public void DramaContinue()
    {
        // Resumes at the stage that the last OnClickStage stored.
        OnClickStage(DramaLogic.Instance.m_CurStageId);
    }

    public void RushContinue(int stageId)
    {
        OnClickStage(stageId);
    }

    public void OnClickStage(int stageId)
    {
        var stageEntry = DramaLogic.Instance.GetStageEntryByStageId(stageId);
        // An unknown stage id is ignored, and the current stage stays as it was.
        if (stageEntry != null)
        {
            DramaLogic.Instance.m_CurStageId = stageId;
            m_DialogureView.ShowView(stageId, false, (EDramaStageType)stageEntry.StageType);
        }
    }

    private void OnEnable()
    {
        // Stage clicks are received only while the map is enabled.
        EventManager.AddU2UEventListener<int>("U2U_Drama_ClickStage", OnClickStage);
    }

    private void OnDisable()
    {
        EventManager.RemoveU2UEventListener<int>("U2U_Drama_ClickStage", OnClickStage);
    }
}

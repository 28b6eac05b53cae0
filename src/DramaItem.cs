using StaticData;
using UnityEngine;

/// <summary>
/// A story in the story window's list: selected mark, and a red point while one of its camps has a
/// claimable reward.
/// </summary>
public class DramaItem : MonoBehaviour
{
    [SerializeField] private GameObject m_SelectedMark;
    [SerializeField] private GameObject m_RedPoint;

    private DramaEntry m_Entry;
    private DramaControl m_Control;

    public void IntiDramaItem(DramaEntry entry, DramaControl control, Transform parent)
    {
        m_Entry = entry;
        m_Control = control;
        transform.SetParent(parent, false);
    }

    public void RefreshDramaStatus()
    {
        bool claimable = false;
        foreach (int campId in DramaLogic.Instance.GetCampListByDramaId(m_Entry.Id))
        {
            var campData = DramaLogic.Instance.GetCampStatusByCampId(campId);
            claimable |= campData != null && campData.RewardStates.Contains(1);
        }
        m_RedPoint.SetActive(claimable);
    }

    public void ChangeDramaItemStatus(bool selected)
    {
        m_SelectedMark.SetActive(selected);
    }

    public void OnSelectDrama(bool isOn)
    {
        if (isOn)
        {
            m_Control.SelectDrama(m_Entry.Id, true);
        }
    }
}

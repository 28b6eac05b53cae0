/*
 * Tracks which toggle in a serialized list is selected and exposes its index as CurType.
 * InitToggles sets the selection from code, and OnClickToggle records changes made by the user.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeamTypeGroup : MonoBehaviour
{
    
    [SerializeField]
    private List<Toggle> m_Toggles;

    [SerializeField]
    private GameObject m_ToggleGoup;

    /// <summary>
    /// A value of -1 means nothing is selected until InitToggles runs.
    /// </summary>
    private int m_CurIndex = -1;

    public int CurType
    {
        get
        {
            return m_CurIndex;
        }
    }

    public void InitToggles(int index)
    {
        m_ToggleGoup.SetActive(false);

        for (int i = 0; i < m_Toggles.Count; i++)
        {
            m_Toggles[i].isOn = false;
        }

        m_CurIndex = index;
        // An index outside the list leaves every toggle off, yet it is still stored as CurType.
        if(m_CurIndex >= 0 && m_CurIndex < m_Toggles.Count)
            m_Toggles[m_CurIndex].isOn = true;

        m_ToggleGoup.SetActive(true);
    }

    public void OnClickToggle(Toggle toggle)
    {
        // Only a toggle turning on updates the index, and a toggle missing from the list (IndexOf
        // gives -1) is ignored.
        if (toggle.isOn)
        {
            int index = m_Toggles.IndexOf(toggle);
            if (index >= 0 && index != m_CurIndex)
            {
                m_CurIndex = index;
            }
        }
    }
}

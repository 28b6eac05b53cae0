using System.Collections.Generic;
using Protocols;
using UnityEngine;

/// <summary>
/// The date candidates to pick from, a row each; picking one invites that player.
/// </summary>
public class SelectCoupleView : MonoBehaviour
{
    [SerializeField] private SelectCoupleItem m_ItemPreb;
    [SerializeField] private Transform m_ItemRoot;

    private bool m_FromMainView;
    private readonly List<LoverInfo> m_Lovers = new List<LoverInfo>();
    private readonly List<SelectCoupleItem> m_Items = new List<SelectCoupleItem>();

    // The entry screen opens the picker with false.
    public void SetLocation(bool fromMainView)
    {
        m_FromMainView = fromMainView;
    }

    // A later page is appended; the first replaces the list. Rows are reused, and those left over
    // are hidden.
    public void RefreshView(List<LoverInfo> lovers, bool append)
    {
        if (!append)
        {
            m_Lovers.Clear();
        }
        m_Lovers.AddRange(lovers);

        for (int i = 0; i < m_Lovers.Count; i++)
        {
            if (i == m_Items.Count)
            {
                GameObject go = (GameObject)Instantiate(m_ItemPreb.gameObject);
                go.transform.SetParent(m_ItemRoot, false);
                m_Items.Add(go.GetComponent<SelectCoupleItem>());
            }
            m_Items[i].gameObject.SetActive(true);
            m_Items[i].InitItem(m_Lovers[i]);
        }
        for (int i = m_Lovers.Count; i < m_Items.Count; i++)
        {
            m_Items[i].gameObject.SetActive(false);
        }
    }
}

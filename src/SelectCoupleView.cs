using System.Collections.Generic;
using Protocols;
using UnityEngine;

/// <summary>
/// The date candidates to pick from; picking one is the date's own job, not the entry screen's.
/// </summary>
public class SelectCoupleView : MonoBehaviour
{
    private bool m_FromMainView;
    private readonly List<LoverInfo> m_Lovers = new List<LoverInfo>();

    // The entry screen opens the picker with false.
    public void SetLocation(bool fromMainView)
    {
        m_FromMainView = fromMainView;
    }

    // A later page is appended; the first replaces the list.
    public void RefreshView(List<LoverInfo> lovers, bool append)
    {
        if (!append)
        {
            m_Lovers.Clear();
        }
        m_Lovers.AddRange(lovers);
    }
}

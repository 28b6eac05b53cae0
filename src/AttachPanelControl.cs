using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A common panel (operate panel, personal board, wish view) that shows over the window last
/// registered for it: it sits under that window until the window unregisters.
/// </summary>
public class AttachPanelControl : MonoBehaviour
{
    private readonly List<Transform> m_AttachList = new List<Transform>();

    public void RegisterAttach(Transform parent)
    {
        m_AttachList.Add(parent);
        transform.SetParent(parent, false);
    }

    public void UnRegisterAttach(Transform parent)
    {
        m_AttachList.Remove(parent);
        transform.SetParent(m_AttachList.Count > 0 ? m_AttachList[m_AttachList.Count - 1] : CommonUI.Instance.GetTransform(), false);
    }

    /// <summary>
    /// Shows the operate panel for a player.
    /// </summary>
    public void InitView(EOperateFromType fromType, object data, ulong roleId)
    {
        gameObject.SetActive(true);
    }
}

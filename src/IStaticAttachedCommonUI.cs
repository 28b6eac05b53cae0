using UnityEngine;

/// <summary>
/// A CommonUI part that attaches to a window and returns to CommonUI.GetTransform() when freed.
/// </summary>
public interface IStaticAttachedCommonUI
{
    void AttachTo(Transform parentTran, bool top = false);
    void ShowUI(Transform parentTran = null, object uiData = null, bool top = false);
    void HideUI();
    void Free();
}

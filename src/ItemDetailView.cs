using UnityEngine;

/// <summary>
/// The shared item detail panel: a window attaches it while it shows and frees it back to CommonUI.
/// </summary>
public class ItemDetailView : MonoBehaviour
{
    public void AttachTo(Transform parentTran, bool top = false)
    {
        transform.SetParent(parentTran, false);
        if (top)
        {
            transform.SetAsLastSibling();
        }
    }

    public void Free()
    {
        transform.SetParent(CommonUI.Instance.GetTransform(), false);
        gameObject.SetActive(false);
    }

    public void ShowUI(Transform parentTran = null, object uiData = null, bool top = false)
    {
        if (parentTran != null)
        {
            AttachTo(parentTran, top);
        }
        gameObject.SetActive(true);
    }
}

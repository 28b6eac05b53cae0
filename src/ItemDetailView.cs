using UnityEngine;

/// <summary>
/// The shared item detail panel; a window that can show it attaches it under its canvas and frees
/// it back to CommonUI when hidden.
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
}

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

    private ItemDetailViewModel m_Model;

    // Shows the item's details, attached to parentTran when given.
    public void ShowUI(Transform parentTran, ItemDetailViewModel model, bool top)
    {
        if (parentTran != null)
        {
            AttachTo(parentTran, top);
        }
        m_Model = model;
        gameObject.SetActive(true);
    }
}

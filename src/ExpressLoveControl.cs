using UnityEngine;

/// <summary>
/// The couple request boxes, sent and received (a CommonUI part).
/// </summary>
public class ExpressLoveControl : MonoBehaviour
{
    public void HideAll()
    {
        gameObject.SetActive(false);
    }
}

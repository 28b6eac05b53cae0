using UnityEngine;

/// <summary>
/// Panel for buying codes of a draw entry.
/// </summary>
public class BuyCodeView : MonoBehaviour
{
    public void ShowView(int entryId)
    {
        gameObject.SetActive(true);
    }
}

using UnityEngine;

/// <summary>
/// A loading screen, shown or hidden at once.
/// </summary>
public class LoadingControl : MonoBehaviour
{
    public void ShowLoading(bool show)
    {
        gameObject.SetActive(show);
    }

    public void HideViolently()
    {
        gameObject.SetActive(false);
    }
}

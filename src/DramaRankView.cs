using UnityEngine;

/// <summary>
/// Rank tab of the story window; the quest button is hidden while it shows.
/// </summary>
public class DramaRankView : MonoBehaviour
{
    public void ShowRankView(int dramaId, int campId, DramaControl control)
    {
        control.ShowRankImgTips(false);
        gameObject.SetActive(true);
    }

    public void HideRankView()
    {
        gameObject.SetActive(false);
    }
}

using UnityEngine;

/// <summary>
/// The boxes of invitations into another player's scene (a CommonUI part).
/// </summary>
public class BeInvitedSceneView : MonoBehaviour
{
    public void HideAll()
    {
        gameObject.SetActive(false);
    }
}

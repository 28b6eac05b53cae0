using UnityEngine;

/// <summary>
/// Script of the world map scene.
/// </summary>
public class WorldScene : MonoBehaviour
{
    // The map's buildings are art of the scene, which is not written; there is no status to show.
    public void ReFreshBuildingStaus()
    {
    }

    // The scene's camera positions per window are art of the scene, which is not written.
    public void ResetCamera(EWndID wndId, bool immediately)
    {
    }
}

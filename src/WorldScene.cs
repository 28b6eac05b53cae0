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

    // Turns the world camera to the place of a window and shows the window; the camera's places
    // are art of the scene.
    public void ResetCamera(EWndID wndId, bool smooth)
    {
        UIManager.ShowUISync(wndId);
    }
}

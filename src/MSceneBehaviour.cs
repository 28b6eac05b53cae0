using UnityEngine;

/// <summary>
/// The current scene's script: Current is the one awake last, until it is destroyed.
/// </summary>
public class MSceneBehaviour : MonoBehaviour
{
    public static MSceneBehaviour Current = null;

    public AniEventDispatcher AniEventDisPatcher
    {
        get { return GetComponentInChildren<AniEventDispatcher>(true); }
    }

    protected virtual void Awake()
    {
        Current = this;
    }

    /// <summary>
    /// Shows or hides the layers in the scene's cameras.
    /// </summary>
    public void ChangeCameraMask(EGameLayer[] layers, bool show)
    {
        foreach (Camera camera in GetComponentsInChildren<Camera>(true))
        {
            foreach (EGameLayer layer in layers)
            {
                if (show)
                {
                    camera.cullingMask |= 1 << (int)layer;
                }
                else
                {
                    camera.cullingMask &= ~(1 << (int)layer);
                }
            }
        }
    }

    protected virtual void OnDestroy()
    {
        if (Current == this)
        {
            Current = null;
        }
    }
}

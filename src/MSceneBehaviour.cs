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

    protected virtual void OnDestroy()
    {
        if (Current == this)
        {
            Current = null;
        }
    }
}

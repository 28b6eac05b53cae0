using UnityEngine;

/// <summary>
/// Zoom of a fitting preview; TargetPlayer is the model it acts on.
/// </summary>
public class FittingZoom : MonoBehaviour
{
    public GamePlayer TargetPlayer { get; set; }
}

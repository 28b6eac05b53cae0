using UnityEngine;

/// <summary>
/// The sorting layer and order an effect draws at among the UI.
/// </summary>
public class EffectDepth : MonoBehaviour
{
    public string SortingLayerName { get; set; }
    public int SortingOrder { get; set; }
}

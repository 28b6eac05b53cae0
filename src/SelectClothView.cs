using UnityEngine;

/// <summary>
/// The date's outfit tab, shown until a suit is chosen; choosing is the date's own job.
/// </summary>
public class SelectClothView : MonoBehaviour
{
}

using UnityEngine;

/// <summary>
/// The nearby-players part of the add-friend window; nothing in the program shows it.
/// </summary>
public class NearPlayerPanel : MonoBehaviour
{
}

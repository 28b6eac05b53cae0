using Protocols;
using UnityEngine;

/// <summary>
/// One of the player's buffs in the role brief panel.
/// </summary>
public class BuffItem : MonoBehaviour
{
    public BuffData BuffData { get; set; }
}

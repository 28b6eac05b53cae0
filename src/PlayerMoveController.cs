using UnityEngine;

/// <summary>
/// Movement component that PlayerAni.AddMovingScript puts on a player.
/// </summary>
public class PlayerMoveController : MonoBehaviour
{
}

using UnityEngine;

/// <summary>
/// The player's rotation pivot: parts and effects placed at no bone hang from PlayerRot.
/// </summary>
public class RolePivot
{
    public Transform PlayerRot = null;
}

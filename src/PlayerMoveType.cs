/// <summary>
/// Movement states; each name is also the name of its animation state.
/// </summary>
public enum PlayerMoveType
{
    Stand,
    Walk,
}

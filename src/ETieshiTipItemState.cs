/// <summary>
/// States of a tip item: resting, moving up or moving left.
/// </summary>
public enum ETieshiTipItemState
{
    Normal,
    MovingUp,
    MovingLeft,
}

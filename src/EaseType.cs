/// <summary>
/// Easing curves on offer; linear is the only one.
/// </summary>
public enum EaseType
{
    Linear,
}

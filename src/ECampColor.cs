/// <summary>
/// Colour of a camp button, by the camp's place in its story.
/// </summary>
public enum ECampColor
{
    Red,
    Blue,
    Yellow,
}

/// <summary>
/// What draws a medal icon: a UI Image or a SpriteRenderer.
/// </summary>
public enum MedalObjType
{
    Image,
    Renderer,
}

/// <summary>
/// Background music choice: none, or the world music.
/// </summary>
public enum EBgMusicType
{
    None,
    World,
}

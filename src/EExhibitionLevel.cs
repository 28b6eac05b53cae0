/// <summary>
/// Level of a costume ornament in the exhibition hall.
/// </summary>
public enum EExhibitionLevel
{
    Normal,
}

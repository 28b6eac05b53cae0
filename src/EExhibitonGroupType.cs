/// <summary>
/// Group of costume ornaments in the exhibition hall.
/// </summary>
public enum EExhibitonGroupType
{
    Costume,
}

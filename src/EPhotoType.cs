/// <summary>
/// Photo kinds; face is the only kind and goes into picture-server paths by name.
/// </summary>
public enum EPhotoType
{
    Face,
}

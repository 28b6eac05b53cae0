/// <summary>
/// The two photo sizes, small and big.
/// </summary>
public enum EPhotoSize
{
    Small,
    Big,
}

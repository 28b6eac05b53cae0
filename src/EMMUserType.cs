/// <summary>
/// The kind of platform user (MMSelfInfo.UserType).
/// </summary>
public enum EMMUserType
{
    NormalUser,
    Guest,
}

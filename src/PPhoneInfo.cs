/// <summary>
/// Device information the platform gives for the login request.
/// </summary>
public class PPhoneInfo
{
    public string ChannelName = string.Empty;
    public string PhoneModelName = string.Empty;
}

/// <summary>
/// The login window; its account and password fields come with the login issue.
/// </summary>
public class UI_Login : UIWindow
{
}

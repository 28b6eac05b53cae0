/// <summary>
/// Third-party notice service set up at start; the platform SDK is told once.
/// </summary>
public class PT_ThirdNoticer
{
    public static void InitThirdNoticer()
    {
        PCommonLogic.CallPlatformMethod("initNoticer");
    }
}

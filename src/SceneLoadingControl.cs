/// <summary>
/// The loading screen shown while a scene loads.
/// </summary>
public class SceneLoadingControl : LoadingControl
{
}

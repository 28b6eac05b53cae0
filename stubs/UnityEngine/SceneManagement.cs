// Stands in for the Unity engine: the UnityEngine.SceneManagement namespace (MedalItem imports it).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}

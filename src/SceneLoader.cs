using System.Collections;
using UnityEngine;

/// <summary>
/// Loads scenes. A stage scene's root object carries its scene script (MSceneBehaviour).
/// </summary>
public class SceneLoader
{
    public static IEnumerator PrepareUI()
    {
        yield return null;
    }

    public static IEnumerator LoadStageScene(string sceneName)
    {
        AsyncOperation op = Application.LoadLevelAsync(sceneName);
        while (!op.isDone)
        {
            yield return null;
        }
        GameObject stage = (GameObject)Object.Instantiate(Resources.Load(sceneName));
        stage.name = sceneName;
        // Scenes are not written: the stage is a placeholder, which gets its scene script when asked.
        stage.GetComponent<MSceneBehaviour>();
    }
}

/*
 * Checks the search component that logs texts and sprites containing listed keywords. On Awake it
 * scans its own object. A scene search walks the Scenes folder, opens each window named after an
 * EWndID under the component's holder, and logs that window's matches. Matches are written to
 * files in the log folder, while progress and problems go to the Unity error log.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TextDependencySearchTests
{
    static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go.AddComponent<T>();
    }

    [Fact]
    public void AwakeLogsListedTextsAndSprites_SceneSearchNeedsWindowNamedScenes()
    {
        List<string> errors = new List<string>();
        // Collects error-level log messages so the scene-search outcomes can be asserted.
        Application.LogCallback onLog = (condition, stack, type) => { if (type == LogType.Error) errors.Add(condition); };
        Application.logMessageReceived += onLog;
        using (TempAppDir dir = new TempAppDir())
        {
            Directory.CreateDirectory(GlobalDefine.s_LogDir);
            GameObject probe = new GameObject("Probe");
            Child<Text>(probe, "Label").text = "LV 10";
            Child<Text>(probe, "Plain").text = "hello";
            Child<Image>(probe, "Icon").sprite = new Sprite { name = "icon_new_1" };
            Child<Image>(probe, "Blank");
            TextDependencySearch search = probe.AddComponent<TextDependencySearch>();
            // Instantiating runs Awake again, so each file holds a line for the original and one
            // for the clone. The plain text and the blank image match nothing.
            GameObject copy = Object.Instantiate(probe);

            Assert.Equal(new[] { "Probe/Label: has\"LV\"", "Probe(Clone)/Label: has\"LV\"" }, File.ReadAllLines(GlobalDefine.s_LogDir + "/stringSearchLog.txt"));
            Assert.Equal(new[] { "Probe/Icon: has\"icon_new\"", "Probe(Clone)/Icon: has\"icon_new\"" }, File.ReadAllLines(GlobalDefine.s_LogDir + "/imageSearchLog.txt"));

            // With no Scenes folder, the search only logs a path error. A scene in a subfolder is
            // found, its name is reported as not a window id, and the finish line follows a frame
            // later.
            search.OnClickSearchScene();
            Assert.Equal("scenePath is error", errors[errors.Count - 1]);
            Directory.CreateDirectory(GlobalDefine.AppDir + "/Assets/Scenes/Sub");
            File.WriteAllText(GlobalDefine.AppDir + "/Assets/Scenes/Sub/UI_Nothing.unity", "");
            search.OnClickSearchScene();
            EngineLoop.RunFrame();
            Assert.Contains("UI_Nothingis not ewndId", errors);
            Assert.Equal("search scene Finish-----------------------------------", errors[errors.Count - 1]);
            Object.Destroy(probe);
            Object.Destroy(copy);
            EngineLoop.RunFrame();
        }
        Application.logMessageReceived -= onLog;
    }

    [Fact]
    public void SceneSearchMovesEachWindowWholeAndLogsItsTextsAndSprites()
    {
        EngineLoop.Reset();
        using (TempAppDir dir = new TempAppDir())
        {
            Directory.CreateDirectory(GlobalDefine.s_LogDir);
            Directory.CreateDirectory(GlobalDefine.AppDir + "/Assets/Scenes");
            File.WriteAllText(GlobalDefine.AppDir + "/Assets/Scenes/UI_Login.unity", "");
            UIManager.ShowUISync(EWndID.UI_Login);
            Transform login = UIManager.uimanager.GetUIWnd(EWndID.UI_Login).transform;
            // Matching ignores case: "Win a prize" is logged under the keyword win.
            login.Find("Register").GetComponent<Text>().text = "Win a prize";
            Child<Image>(login.Find("Register").gameObject, "Badge").sprite = new Sprite { name = "icon_hot_2" };
            TextDependencySearch search = new GameObject("Tool").AddComponent<TextDependencySearch>();

            search.OnClickSearchScene();
            // The search runs over frames, and 100 give it time to move the login window under the
            // tool's holder, as the logged paths show.
            EngineLoop.RunFrames(100);
            Assert.Equal(new[] { "Tool/searchParentObj/UIManager/UI_Login/Register: has\"win\"" }, File.ReadAllLines(GlobalDefine.s_LogDir + "/stringSearchLog.txt"));
            Assert.Equal(new[] { "Tool/searchParentObj/UIManager/UI_Login/Register/Badge: has\"icon_hot\"" }, File.ReadAllLines(GlobalDefine.s_LogDir + "/imageSearchLog.txt"));
        }
    }
}

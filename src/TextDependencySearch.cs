/*
 * Searches UI text and sprite names for listed words and appends each hit, with the object's path
 * from its root, to a log file. Awake scans once at startup. OnClickSearchScene collects the
 * .unity file names under Assets/Scenes and starts a coroutine that opens each one as a UI window.
 * For each window it moves the scene's objects under searchParentObj, scans after three seconds,
 * then destroys them before the next window. Both scans look only at this object's children,
 * including inactive ones.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class TextDependencySearch : MonoBehaviour {
    [SerializeField]
    Transform searchParentObj;

    [SerializeField]
    List<GameObject> lockObjs;

    /// <summary>
    /// Both logs are opened in append mode for each hit, so results from earlier runs stay in the
    /// files.
    /// </summary>
    string m_TextFilePath = GlobalDefine.s_LogDir + "/stringSearchLog.txt";
    string m_ImageFilePath = GlobalDefine.s_LogDir + "/imageSearchLog.txt";
    string scenePath = GlobalDefine.AppDir + "/Assets/Scenes";
    /// <summary>
    /// Entries are matched as case-insensitive substrings in list order, and only the first match
    /// per Text is logged. For example, a text "SSS rank" logs "sss" because "sss" comes before
    /// "ss". Short entries such as "ID" also match inside longer words like "Hidden".
    /// </summary>
    List<string> m_TargetStrs = new List<string>() {
        "M币",
        "绑点M币",
        "G币",
        "LV","ID","BPM","exp","BOSS","GVG",
        "VS","max","min","loading","1st","2nd",
        "3rd","win","lose","shop","no.1",
        "情侣","情侣约会","情侣等级",
        "结婚","伴侣","结婚殿堂","求婚誓言","我要结婚","婚房",
        "离婚","我的婚房","求婚戒指","婚礼教堂","结婚大礼包",
        "玫瑰花束","黄玫瑰","求婚钻戒","一生一世","三生笔",
        "天作之合","祝福卡","情人饼干","甜甜蜜蜜",
        "subway","perfect","great","good","bad","miss","combo","连p",
        "showtime","sss","ss","level","space",
        "TA","夫妻","踢","伴郎","伴娘","婚",
        "双倍",
        "爱人"
    };

    /// <summary>
    /// Matched the same way against each sprite's name, not the Image object's name.
    /// </summary>
    List<string> m_ImageStrs = new List<string>(){
        "wenzi_ql",
        "pinfen_",
        "vip_",
        "wenzi_hljt",
        "icon_hot",
        "icon_new",
        "icon_no1",
        "icon_shengji",
        "icon_wtboss",
        "lose",
        "mall",
        "shangcheng",
        "win",
        "wutuanzhan",
        "zhoumoshuangbei",
        "shuzi_pm_",
        "tiaowu_vs",
        "wenzi_jhdt",
        "wenzi_max",
        "wenzi_td"
    };


    public void OnClickSearchScene() {
        List<string> sceneList = new List<string>();

        FileSystemInfo info = new DirectoryInfo(scenePath);
        // GetFiles returns quietly if the directory is missing, which shows up here as an empty
        // list.
        GetFiles(info, sceneList, ".unity");
        if (sceneList.Count <= 0) {
            GlobalFunc.LogError("scenePath is error");
            return;
        }
        StartCoroutine(LoadScene(sceneList));
    }


    /// <summary>
    /// Recursive walk that collects bare file names, without folders, whose extension equals the
    /// given one exactly, including case.
    /// </summary>
    void GetFiles(FileSystemInfo info, List<string> list, string extension) {
        if (!info.Exists) {
            return;
        }

        DirectoryInfo dir = info as DirectoryInfo;
        if (null == dir) {
            return;
        }
        FileSystemInfo[] files = dir.GetFileSystemInfos();
        for (int i = 0; i < files.Length; i++) {
            // Any entry that is not a FileInfo is treated as a subdirectory and searched.
            if (typeof(FileInfo) == files[i].GetType()) {
                if (files[i].Extension == extension) {
                    list.Add(files[i].Name);
                }
            } else {
                GetFiles(files[i], list, extension);
            }
        }
    }

    //查找所有UI上的文字
    IEnumerator LoadScene(List<string> szUIUnityPath) {
        int i = 0; 

        while (i < szUIUnityPath.Count) {
            string fileName = szUIUnityPath[i];
            GlobalFunc.LogError(string.Format("开始查找{0},index = {1}", fileName, i.ToString()));
            // The window id is the name before the first '.', so "Bag.unity" gives "Bag", which
            // must match an EWndID member name exactly.
            int index = fileName.IndexOf(".");
            string wndIdStr = fileName.Substring(0, index);
            if (!System.Enum.IsDefined(typeof(EWndID), wndIdStr)) {
                GlobalFunc.LogError(wndIdStr + "is not ewndId");
            }
            else {

                EWndID id = (EWndID)System.Enum.Parse(typeof(EWndID), wndIdStr);

                // The window opener is stepped by hand, one frame per MoveNext, and whatever it
                // yields is ignored rather than awaited.
                IEnumerator itor = UIManager.ShowUIAsync(id);
                while (itor.MoveNext()) {
                    yield return null;
                }
                UIWindow window = UIManager.uimanager.GetUIWnd(id);

                if (null == window)
                {
                    GlobalFunc.LogError(id + "window is no exist");                  
                }
                else
                {
                    // Every GameObject in the scene but the lockObjs comes here, each with its own
                    // children: one whose parent stays (none, a lockObj, or a parent of this search
                    // parent) is moved. This lets StartSearchText and StartSearchImage reach them.
                    GameObject[] gos = (GameObject[])FindObjectsOfType(typeof(GameObject));
                    foreach(GameObject obj in gos)
                    {
                        Transform parent = obj.transform.parent;
                        if(lockObjs.IndexOf(obj) < 0 && (parent == null || lockObjs.IndexOf(parent.gameObject) >= 0 || searchParentObj.IsChildOf(parent)))
                        {
                            obj.gameObject.transform.SetParent(searchParentObj);
                        }
                        
                    }

                    // Both scans look under this component's own transform, so only objects that
                    // end up under it after the move are checked.
                    yield return new WaitForSeconds(3f);
                    StartSearchText();
                    StartSearchImage();

                        GlobalFunc.LogError(string.Format("查找{0}结束", fileName));
                    // Every gathered object outside lockObjs is destroyed, so this window's
                    // objects are gone before the next scene name is handled.
                    foreach (GameObject obj in gos)
                    {
                        if (lockObjs.IndexOf(obj) < 0)
                        {
                            Destroy(obj);
                        }

                    }
                }
            }
            i++;
        }

        GlobalFunc.LogError("search scene Finish-----------------------------------");
    }



    /// <summary>
    /// Scans whatever is already under this object as soon as it wakes, before any scene search.
    /// </summary>
    private void Awake()
    {
        StartSearchText();
        StartSearchImage();
    }

    //查找单个的所有UI上的文字
    void StartSearchText() {
        // The true argument includes inactive objects.
        Text[] texts = GetComponentsInChildren<Text>(true);
        for (int i = 0; i < texts.Length; i++) {
            string text = texts[i].text;
            for (int j = 0; j < m_TargetStrs.Count; j++) {
                if (text.IndexOf(m_TargetStrs[j], System.StringComparison.OrdinalIgnoreCase) >= 0) {
                    string logContent = GlobalFunc.GetPathFromRoot(texts[i].transform) + ": has\"" + m_TargetStrs[j] + "\"";
                    WriteLog(m_TextFilePath, logContent);
                    break;
                }
            }
        }
        GlobalFunc.LogError("Finish-----------------------------------");
    }



    //查找所有UI上的图片
    void StartSearchImage() {
        Image[] images = GetComponentsInChildren<Image>(true);

        for (int i = 0; i < images.Length; i++) {

            // Images without a sprite have no name to match and are skipped.
            if (images[i].sprite == null) {
                continue;
            }
            string imageName = images[i].sprite.name;
            for (int j = 0; j < m_ImageStrs.Count; j++) {
                if (imageName.IndexOf(m_ImageStrs[j], System.StringComparison.OrdinalIgnoreCase) >= 0) {
                    string logContent = GlobalFunc.GetPathFromRoot(images[i].transform) + ": has\"" + m_ImageStrs[j] + "\"";
                    WriteLog(m_ImageFilePath, logContent);
                    break;
                }
            }
        }

        GlobalFunc.LogError("Finish-----------------------------------");

    }

    /// <summary>
    /// Opens the file, writes one line and closes it on each call. The file is created if absent,
    /// but its folder must already exist.
    /// </summary>
    void WriteLog(string path, string logContent) {
        using (StreamWriter sw = new StreamWriter(path, true, GlobalDefine.DefaultEncoding)) {
            sw.WriteLine(logContent);
            sw.Close();
        }
    }
} //class TextDependencySearch

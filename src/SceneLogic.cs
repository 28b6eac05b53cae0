/*
 * Holds the scene config rows and sends the leave-scene request, both through one lazily created
 * instance.
 */
using System.Collections.Generic;
using Protocols;
using StaticData;

public class SceneLogic
{
    private static SceneLogic s_Instance = null;
    public static SceneLogic Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new SceneLogic();
            }
            return s_Instance;
        }
    }

    private List<SceneStaticData> m_SceneList = new List<SceneStaticData>();

    public void InitSceneData()
    {
        // Each call replaces the list with a fresh copy of every SceneStaticData row, so calling
        // it twice does not add duplicates.
        m_SceneList = new List<SceneStaticData>(StaticDataVisitor.Instance.GetDataEnumerator<SceneStaticData>());
    }

    public void PlayerLeaveSceneReq(bool flag)
    {
        ClientNet.SendMessage(new PlayerLeaveSceneReq { flag = flag });
    }
}

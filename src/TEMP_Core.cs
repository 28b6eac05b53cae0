// TEMP: stands in for the login (issue 5) and player (issue 4) classes until they land on main.
using System.Collections.Generic;
using UnityEngine;

public class LoginLogic
{
    public static LoginLogic loginLogic = new LoginLogic();
    public Dictionary<string, string> m_ErrorCodeDic = new Dictionary<string, string>();
    public string ZoneName { get; set; }
    public string ServerId { get; set; }
}

public class PlayerAttrData
{
    public string Name { get; set; }
    public Protocols.ESex Sex { get; set; }
    public void Merge(Dictionary<string, object> attrDic) { }
}

public class TEMP_PlayerAttr
{
    public PlayerAttrData AttrData = new PlayerAttrData();
}

public class GamePlayer : MonoBehaviour
{
    public static GamePlayer MainPlayer;
    public TEMP_PlayerAttr PlayerAttr = new TEMP_PlayerAttr();
}

public class AnimationLoader
{
    public bool AssetReady { get { return true; } }
    public static AnimationLoader LoadAnimation(string name) { return new AnimationLoader(); }
    public void ReleaseAnimation() { }
}

public class MSceneBehaviour : MonoBehaviour
{
    public static MSceneBehaviour Current;
}

public class WorldScene : MonoBehaviour
{
    public void ResetCamera(EWndID id, bool b) { }
}

public class TEMP_BubbleTips
{
    public string m_LastTip;
    public void Push(string tip, bool isForceShow = false) { m_LastTip = tip; }
}

public static class TEMP_CommonUIExtension
{
    private static readonly TEMP_BubbleTips s_BubbleTips = new TEMP_BubbleTips();
    extension(CommonUI ui)
    {
        public TEMP_BubbleTips BubbleTips { get { return s_BubbleTips; } }
    }
}

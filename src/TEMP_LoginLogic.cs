// TEMP until issue 5's LoginLogic, PlayerAttrData and issue 4's GamePlayer land on main.
using System.Collections.Generic;
using UnityEngine;

public class LoginLogic
{
    public static LoginLogic loginLogic = new LoginLogic();
    public Dictionary<string, string> m_ErrorCodeDic = new Dictionary<string, string>();
    public string ServerId;
    public string ZoneName;
    public bool IsLoginSuccess;
}

public enum ESex { Male = 1, Female = 2 }

public class PlayerAttrData
{
    public ESex Sex { get; set; }
    public string Medal { get; set; }
}

public class PlayerAttr
{
    public PlayerAttrData AttrData = new PlayerAttrData();
}

public class GamePlayer : MonoBehaviour
{
    public static GamePlayer MainPlayer;
    public PlayerAttr PlayerAttr = new PlayerAttr();
    public static GamePlayer CreatePlayer(PlayerAttrData attr, bool isMain)
    {
        GamePlayer p = new GameObject("Player").AddComponent<GamePlayer>();
        p.PlayerAttr.AttrData = attr;
        if (isMain) MainPlayer = p;
        return p;
    }
    public static void DestoryPlayer(GamePlayer p) { if (MainPlayer == p) MainPlayer = null; Destroy(p.gameObject); }
}

public class GameMain : MonoBehaviour
{
    static GameMain s_MainGame;
    public static GameMain maingame { get { return s_MainGame; } }
}

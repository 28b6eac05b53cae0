// TEMP: minimal copies of the player branch's classes, until it lands on main.
using System.Collections;
using UnityEngine;

public class GamePlayer : MonoBehaviour
{
    public static GamePlayer MainPlayer;
    public TEMP_PlayerAttr PlayerAttr = new TEMP_PlayerAttr();

    public static GamePlayer CreatePlayer(PlayerAttrData attr, bool isMain)
    {
        GameObject go = new GameObject("MainPlayer");
        DontDestroyOnLoad(go);
        GamePlayer player = go.AddComponent<GamePlayer>();
        player.PlayerAttr.AttrData = attr;
        if (isMain) MainPlayer = player;
        return player;
    }

    public IEnumerator CreateBody(EGameLayer layer)
    {
        yield return null;
    }
}

public class TEMP_PlayerAttr
{
    public PlayerAttrData AttrData;
}

public class TEMP_Loader
{
    public bool AssetReady = true;
}

public class SkinLoader : TEMP_Loader { public static SkinLoader LoadDefaultSkin() { return new SkinLoader(); } }
public class BoneLoader : TEMP_Loader { public static BoneLoader LoadBone() { return new BoneLoader(); } }
public class AtlasLoader : TEMP_Loader { public static AtlasLoader LoadAtlas(string name) { return new AtlasLoader(); } }
public class ShaderLoader : TEMP_Loader { public static ShaderLoader LoadShader() { return new ShaderLoader(); } }
public class AnimationLoader { public static IEnumerator LoadStandAni() { yield return null; } }

public class MSceneBehaviour : MonoBehaviour
{
    public static MSceneBehaviour Current;
    void Awake() { Current = this; }
    public void ChangeCameraMask(EGameLayer[] layers, bool show) { }
}

public enum EGameLayer { Player_SceneBody, Player_Effect }
public enum EMaskSex { None, Male, Female }

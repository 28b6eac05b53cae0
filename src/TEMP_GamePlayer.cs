// TEMP: stands in for issue 4's GamePlayer and its parts until main has them; delete then.
using System.Collections;
using System.Collections.Generic;
using StaticData;
using UnityEngine;

public enum EGameLayer
{
    Player_SceneBody,
    Player_UIBody,
}

public class PlayerAttr
{
    public PlayerAttrData AttrData;
}

public class PlayerBody
{
    public void ChangeBodyLayer(EGameLayer layer)
    {
    }
}

public class PlayerAni
{
    public void Stop()
    {
    }
}

public class RoleFitting
{
    private readonly Dictionary<EItemType, ItemStaticData> m_Cloths = new Dictionary<EItemType, ItemStaticData>();

    public void ChangeCloth(EItemType type, ItemStaticData item)
    {
        m_Cloths[type] = item;
    }

    public void TryOnClothLogic(ItemStaticData item)
    {
        m_Cloths[(EItemType)item.Type] = item;
    }

    public bool IsOnCloth(ItemStaticData item)
    {
        return item != null && m_Cloths.ContainsValue(item);
    }

    public IEnumerator TryOnCloth(ItemStaticData item)
    {
        TryOnClothLogic(item);
        yield break;
    }

    public IEnumerator TryOffCloth(ItemStaticData item)
    {
        m_Cloths.Remove((EItemType)item.Type);
        yield break;
    }

    public IEnumerator InitClothBody()
    {
        yield return null;
    }
}

public class GamePlayer : MonoBehaviour
{
    public static GamePlayer MainPlayer;

    public PlayerAttr PlayerAttr = new PlayerAttr();
    public PlayerBody RoleBody = new PlayerBody();
    public PlayerAni RoleAni = new PlayerAni();
    public RoleFitting RoleFitting = new RoleFitting();
    public bool BodyReady;

    public static GamePlayer CreatePlayer(PlayerAttrData attr, bool main)
    {
        GamePlayer player = new GameObject("Player").AddComponent<GamePlayer>();
        player.PlayerAttr.AttrData = attr;
        if (main)
        {
            MainPlayer = player;
        }
        return player;
    }

    public static void DestoryPlayer(GamePlayer player)
    {
        Destroy(player.gameObject);
    }

    public IEnumerator CreateBody(EGameLayer layer)
    {
        yield return null;
        BodyReady = true;
    }

    public Camera CreateUICamera(Vector3 topLeft, Vector3 bottomRight, Vector2 size)
    {
        Camera cam = new GameObject("UICamera").AddComponent<Camera>();
        cam.targetTexture = new RenderTexture((int)size.x, (int)size.y, 24);
        return cam;
    }

    public void DestroyUICamera()
    {
    }
}

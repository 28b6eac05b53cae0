using System.Collections;
using UnityEngine;

/// <summary>
/// A player in the world or a preview: attributes, worn items, body and animation. CreatePlayer
/// clones the skeleton and starts the stand loop; CreateBody then dresses the body. The main
/// player outlives scene loads.
/// </summary>
public class GamePlayer : MonoBehaviour
{
    private static GamePlayer s_MainPlayer = null;
    public static GamePlayer MainPlayer { get { return s_MainPlayer; } }

    private PlayerAttr m_PlayerAttr = new PlayerAttr();
    private RolePivot m_RolePivot = new RolePivot();
    private RoleFitting m_RoleFitting = null;
    private PlayerBody m_RoleBody = null;
    private PlayerAni m_RoleAni = null;
    private Camera m_UICamera = null;
    private bool m_bMainRole = false;
    private bool m_bBodyReady = false;

    public PlayerAttr PlayerAttr { get { return m_PlayerAttr; } }
    public RolePivot RolePivot { get { return m_RolePivot; } }
    public RoleFitting RoleFitting { get { return m_RoleFitting; } }
    public PlayerBody RoleBody { get { return m_RoleBody; } }
    public PlayerAni RoleAni { get { return m_RoleAni; } }
    public PlayerMovementMotor MovementMotor { get; set; }
    public bool IsMainRole { get { return m_bMainRole; } }
    public bool BodyReady { get { return m_bBodyReady; } }

    /// <summary>
    /// The skeleton and the stand clip must be loaded (BoneLoader, AnimationLoader.LoadStandAni).
    /// </summary>
    public static GamePlayer CreatePlayer(PlayerAttrData attrData, bool bMainRole)
    {
        GameObject playerNode = new GameObject(bMainRole ? "MainPlayer" : "Player");
        GamePlayer player = playerNode.AddComponent<GamePlayer>();
        player.m_PlayerAttr.AttrData = attrData;
        player.m_bMainRole = bMainRole;
        player.m_RolePivot.PlayerRot = new GameObject("PlayerRot").transform;
        player.m_RolePivot.PlayerRot.SetParent(playerNode.transform, false);
        player.m_RoleFitting = new RoleFitting(player);
        player.m_RoleFitting.InitClothInfo();
        player.m_RoleBody = playerNode.AddComponent<PlayerBody>();
        player.m_RoleAni = playerNode.AddComponent<PlayerAni>();
        player.m_RoleAni.AttachTo(player);
        if (bMainRole)
        {
            s_MainPlayer = player;
            DontDestroyOnLoad(playerNode);
        }
        return player;
    }

    public static void DestoryPlayer(GamePlayer player)
    {
        if (player == s_MainPlayer)
        {
            s_MainPlayer = null;
        }
        player.DestroyUICamera();
        Destroy(player.gameObject);
    }

    /// <summary>
    /// Dresses the body in the worn items on the given layer.
    /// </summary>
    public IEnumerator CreateBody(EGameLayer eBodyLayer)
    {
        m_RoleBody.ChangeBodyLayer(eBodyLayer);
        IEnumerator itor = m_RoleFitting.InitClothBody();
        while (itor.MoveNext())
        {
            yield return null;
        }
        m_bBodyReady = true;
    }

    /// <summary>
    /// A camera facing the player that sees only the UI body, as high as the area between the two
    /// points, rendering into a texture of the given size.
    /// </summary>
    public Camera CreateUICamera(Vector3 topLeft, Vector3 bottomRight, Vector2 size)
    {
        DestroyUICamera();
        m_UICamera = new GameObject("UICamera").AddComponent<Camera>();
        m_UICamera.transform.SetParent(transform, false);
        m_UICamera.transform.localPosition = new Vector3(0f, 1f, 3f);
        m_UICamera.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        m_UICamera.orthographic = true;
        m_UICamera.orthographicSize = Mathf.Abs(topLeft.y - bottomRight.y) / 2;
        m_UICamera.cullingMask = 1 << (int)EGameLayer.Player_UIBody;
        m_UICamera.targetTexture = new RenderTexture((int)size.x, (int)size.y, 24);
        return m_UICamera;
    }

    public void DestroyUICamera()
    {
        if (m_UICamera != null)
        {
            m_UICamera.targetTexture.Release();
            Destroy(m_UICamera.gameObject);
            m_UICamera = null;
        }
    }
}

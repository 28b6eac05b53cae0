/*
 * Attaches a level effect to an Image when its sprite is the big or small VIP badge for levels 17
 * to 20. Update watches the sprite; any change restarts Routine. Routine removes the old effect,
 * detects the level, honours the cloth-effect setting on the Player_Title layer, then spawns the
 * effect at the image centre. The effect takes the sorting of the nearest Canvas and the object's
 * layer. Each frame Update also hides the effect when another graphic covers the centre, or when
 * the centre leaves a parent ScrollRect vertically. Setting responses spawn or remove it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using Protocols;

public class VipEffectItem : MonoBehaviour
{
    private const float m_DesignWidth = 46f;

    GameObject m_Effect;
    Vector3 m_ScreenPosition;
    Coroutine m_Routine;
    Image m_Image;
    /// <summary>
    /// Detected badge level; -1 means no matching badge or no effect.
    /// </summary>
    int vipLevel;

    Sprite m_PreSprite;
    RectTransform m_CenterObj;

    /// <summary>
    /// When true, the effect is also hidden while its centre lies outside the nearest parent
    /// ScrollRect vertically.
    /// </summary>
    public bool m_CheckScrollRect;
    /// <summary>
    /// When false, Update returns before both the cover check and the ScrollRect check.
    /// </summary>
    public bool IsCheckLayer = true;
    /// <summary>
    /// Added to the projected screen point before the cover raycast.
    /// </summary>
    public Vector3 m_OffsetCheckPos = Vector3.zero;

    /// <summary>
    /// Reused every frame so the raycast does not allocate a new list.
    /// </summary>
    private List<RaycastResult> results = new List<RaycastResult>();

    private int showEffectVipLevel = 1;
    
	/// <summary>
	/// Creates a child marker at the rect's world centre, the midpoint of the bottom-left and
	/// top-right corners. For example, corners (0,0) and (100,50) give (50,25).
	/// </summary>
	void Start ()
    {
        if (m_Image == null)
        {
            m_Image = gameObject.GetComponent<Image>();
        }

        GameObject go = new GameObject();
        go.transform.SetParent(this.transform);
        m_CenterObj = go.AddComponent<RectTransform>();

        Vector3[] corners = new Vector3[4];
        RectTransform rectTransform = this.transform as RectTransform;
        rectTransform.GetWorldCorners(corners);
        m_CenterObj.position = (corners[0] + corners[2]) / 2f;
    }

    private static float canvasScaleFactor = 1f;
    /// <summary>
    /// OnEnable runs before Start, so Routine waits a frame before using m_Image and m_CenterObj.
    /// </summary>
    void OnEnable()
    {
        Spawn();
        EventManager.AddL2UEventListener<EPlayerSettingType>("L2U_PlayerSettings_PlayerSettingRsp", HandlePlayerSettingRsp);
    }

	void OnDisable()
    {
        Despawn();
        EventManager.RemoveL2UEventListener<EPlayerSettingType>("L2U_PlayerSettings_PlayerSettingRsp", HandlePlayerSettingRsp);
    }

    /// <summary>
    /// Stops any running routine first, so only one spawn is ever in progress.
    /// </summary>
    void Spawn()
    {
        if(m_Routine != null)
        {
            StopCoroutine(m_Routine);
            m_Routine = null;
        }

        m_Routine = StartCoroutine(Routine());
    }

    /// <summary>
    /// Does nothing when there is no effect or no detected level; otherwise it destroys the effect
    /// and resets both.
    /// </summary>
    void Despawn()
    {
        if (m_Effect == null)
        {
            return;
        }

        if (vipLevel == -1)
        {
            return;
        }

        Destroy(m_Effect);
        vipLevel = -1;
        m_Effect = null;
    }
    
    IEnumerator Routine()
    {
        // Waits one frame so that Start has already created m_CenterObj and cached m_Image.
        yield return null;
        Despawn();

        vipLevel = CheckVipLevel();
        if (vipLevel == -1)
        {
            yield break;
        }

        bool isClothEffectOn = PlayerSettingsLogic.Instance.GetPlayerSettingsData().GetPlayerSettingsByType(EPlayerSettingType.ClothSpecialEffects);
        // The cloth-effect setting only suppresses effects on objects in the Player_Title layer.
        if (!isClothEffectOn && gameObject.layer == LayerMask.NameToLayer("Player_Title"))
        {
            yield break;
        }
        
		m_Effect = CommonUI.Instance.SpawnVipEffect(vipLevel);
        m_Effect.transform.SetParent(this.transform);
        m_Effect.transform.localScale = Vector3.one;
        m_Effect.transform.position = m_CenterObj.position;
        m_Effect.SetActive(true);
        
        // Sorting is copied from the nearest Canvas so the effect draws at the same depth as the
        // UI around it.
        Canvas canvas = GetParentCanvas();
        if (canvas != null)
        {
            EffectDepth effectDepth = m_Effect.GetComponent<EffectDepth>();
            if (effectDepth == null)
            {
                effectDepth = m_Effect.AddComponent<EffectDepth>();
            }
            effectDepth.SortingLayerName = canvas.sortingLayerName;
            effectDepth.SortingOrder = canvas.sortingOrder;
        }
        // Gives the whole effect hierarchy this object's layer so the same cameras render it.
        ChangeLayer(m_Effect.transform, gameObject.layer);
    }

    private void ChangeLayer(Transform tr, int layer)
    {
        tr.gameObject.layer = layer;
        for (int i = 0; i < tr.childCount; i++)
        {
            ChangeLayer(tr.GetChild(i), layer);
        }
    }

    /// <summary>
    /// Compares the current sprite reference with the big badges, then the small badges, for levels
    /// 17 to 20. The first match is returned; null badges are skipped, and no match gives -1.
    /// </summary>
    int CheckVipLevel()
    {
        Sprite sp = null;

        for (int i = 17; i <= 20; i++)
        {
            sp = CommonUI.Instance.GetVipBigSprite(true, i);
            if (sp != null) if (sp == m_Image.sprite)
            {
                return i;
            }
        }

        for (int i = 17; i <= 20; i++)
        {
            sp = CommonUI.Instance.GetVipSmallSprite(true, i);
            if (sp != null) if (sp == m_Image.sprite)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Also fires on the first Update, because m_PreSprite starts null.
    /// </summary>
    private void CheckSpriteChange()
    {
        if (m_PreSprite != m_Image.sprite)
        {
            m_PreSprite = m_Image.sprite;
            Spawn();
        }
    }

    /// <summary>
    /// Spawns the effect when the setting turns on and there is none. It removes the effect when
    /// the setting turns off, but only on the Player_Title layer.
    /// </summary>
    void HandlePlayerSettingRsp(EPlayerSettingType settingType)
    {
        if (settingType != EPlayerSettingType.ClothSpecialEffects)
            return;

        bool isClothEffectOn = PlayerSettingsLogic.Instance.GetPlayerSettingsData().GetPlayerSettingsByType(EPlayerSettingType.ClothSpecialEffects);
        if (isClothEffectOn && m_Effect == null)
        {
            Spawn();
        }

        if (!isClothEffectOn && m_Effect != null && gameObject.layer == LayerMask.NameToLayer("Player_Title"))
        {
            Despawn();
        }
    }

	void Update ()
    {
        CheckSpriteChange();
        if (!IsCheckLayer)
            return;

        if (m_Effect == null)
        {
            return;
        }
        
        // Projects the centre through the UI camera and raycasts all UI at that point.
        m_ScreenPosition = UIManager.GetUICamera().WorldToScreenPoint(m_CenterObj.position);
        PointerEventData pointerEventData = new PointerEventData(UnityEngine.EventSystems.EventSystem.current);
        pointerEventData.position = m_ScreenPosition + m_OffsetCheckPos;
        results.Clear();
        UnityEngine.EventSystems.EventSystem.current.RaycastAll(pointerEventData, results);

        // A topmost hit other than this object counts as cover, unless it is named NetWait or is
        // an Image with alpha below 0.039. With no hits, or with this object on top, the effect is
        // shown again.
        if (results.Count > 0 && results[0].gameObject != this.gameObject)
        {
            if (m_Effect.gameObject.activeInHierarchy)
            {
                bool isCovered = true;
                if(results[0].gameObject.name == "NetWait")
                {
                    isCovered = false;
                }
                Image image = results[0].gameObject.GetComponent<Image>();
                if (image != null)
                {
                    if (image.color.a < 0.039f)
                    {
                        isCovered = false;
                    }
                }
                if (isCovered)
                {
                    m_Effect.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            if (!m_Effect.gameObject.activeInHierarchy)
            {
                m_Effect.gameObject.SetActive(true);
            }
        }

        // The ScrollRect viewport's corner 0 is bottom-left and corner 1 is top-left, so only the
        // vertical position is tested.
        if (m_CheckScrollRect)
        {
            if (m_Effect.gameObject.activeInHierarchy)
            {
                ScrollRect scrollRect = GetParentScrollRect();
                if (scrollRect != null)
                {
                    RectTransform rectTransform = scrollRect.transform as RectTransform;
                    Vector3[] corners = new Vector3[4];
                    rectTransform.GetWorldCorners(corners);

                    if (m_CenterObj.position.y < corners[0].y ||
                       m_CenterObj.position.y > corners[1].y)
                    {
                        m_Effect.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Walks up from this object, itself included, and returns the first Canvas found, or null at
    /// the root.
    /// </summary>
    Canvas GetParentCanvas()
    {
        Transform nodeTran = this.transform;
        Canvas canvas = null;
        while (true)
        {
            canvas = nodeTran.GetComponent<Canvas>();
            if (canvas != null)
            {
                break;
            }

            if (nodeTran.parent == null)
            {
                break;
            }

            nodeTran = nodeTran.parent;
        }

        return canvas;
    }

    /// <summary>
    /// Same upward search as GetParentCanvas, but for a ScrollRect.
    /// </summary>
    ScrollRect GetParentScrollRect()
    {
        Transform nodeTran = this.transform;
        ScrollRect scrollRect = null;
        while (true)
        {
            scrollRect = nodeTran.GetComponent<ScrollRect>();
            if (scrollRect != null)
            {
                break;
            }

            if (nodeTran.parent == null)
            {
                break;
            }

            nodeTran = nodeTran.parent;
        }

        return scrollRect;
    }
}

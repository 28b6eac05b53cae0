/*
 * A persistent panel that shows the main player's name, level, sex icon, VIP badge, current line
 * name, face image and up to three buffs. It survives scene loads and is shown or hidden by
 * switching its own GameObject on and off. ShowUI attaches it under a caller's transform,
 * refreshes every part and then makes it visible. Free hands it back to the CommonUI root, while
 * HideUI only hides it. Listeners added on the first enable keep the data, buffs, face and
 * visibility current, and buff entries come from a pool of BuffItem instances that grows when
 * needed and is never destroyed here.
 */
using Protocols;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RoleBriefInfoUI : MonoBehaviour , IStaticAttachedCommonUI
{
    [SerializeField]
    private Text m_RoleNameTxt;
    [SerializeField]
    private Text m_TxtLineName;
    [SerializeField]
    private Text m_TxtLevel;
    [SerializeField]
    private FaceItem m_FaceItem;
    [SerializeField]
    private Image m_VipLevel;

    /// <summary>
    /// Holds the buffs on show, at most three. It is replaced on each RefreshBuff and read by index
    /// in step with m_BuffItems.
    /// </summary>
    private List<BuffData> m_ShowBuffDatas = new List<BuffData>();

    [SerializeField]
    private RectTransform m_BuffContainer;

    [SerializeField]
    private BuffItem m_BuffItemPrefab;

    [SerializeField]
    private Image m_SexImg;

    private RenderTexture m_RenderTexture;
    private Coroutine m_LoadHeadCoroutine;
    /// <summary>
    /// Set on the first enable so the four listeners are added once, and removed in OnDestroy only
    /// if they were added.
    /// </summary>
    private bool m_HasInited;

    private Transform m_Transform;
    private RectTransform m_RectTransform;
    /// <summary>
    /// Callback passed in through ShowUI's uiData and run by OnClickShowLineUI; Free clears it,
    /// HideUI keeps it.
    /// </summary>
    private System.Action OnShowLineUI;
    private bool m_HasLoadedFace = false;
    /// <summary>
    /// Pool of created buff entries; while active, the entry at index i shows m_ShowBuffDatas[i].
    /// </summary>
    private List<BuffItem> m_BuffItems = new List<BuffItem>();

    private void Awake()
    {
        m_HasInited = false;
        m_Transform = transform;
        m_RectTransform = GetComponent<RectTransform>();

        // Keeps the panel across scene loads; it starts hidden.
        DontDestroyOnLoad(this);
        SetViewVisible(false);

    }
    private void OnEnable()
    {
        // SetViewVisible switches this GameObject, so OnEnable runs on every show; the flag stops
        // the listeners being added again.
        if (!m_HasInited)
        {
            m_HasInited = true;
            EventManager.AddL2UEventListener("L2U_PlayerBuffNtf", RefreshBuff);
            EventManager.AddU2UEventListener<bool>("U2U_Role_BriefInfoUI", SetViewVisible);
            EventManager.AddL2UEventListener("L2U_PlayerAttr_ChangeAttrRsp", RefreshData);
            EventManager.AddU2UEventListener("U2U_Role_ChangeFaceImage", RefreshFace);
        }
    }
    private void OnDestroy()
    {
        if (m_HasInited)
        {
            EventManager.RemoveL2UEventListener("L2U_PlayerBuffNtf", RefreshBuff);
            EventManager.RemoveU2UEventListener<bool>("U2U_Role_BriefInfoUI", SetViewVisible);
            EventManager.RemoveL2UEventListener("L2U_PlayerAttr_ChangeAttrRsp", RefreshData);
            EventManager.RemoveU2UEventListener("U2U_Role_ChangeFaceImage", RefreshFace);
        }
    }

    /// <summary>
    /// With top set the panel is placed last among siblings, so it draws over earlier ones;
    /// otherwise it is placed first.
    /// </summary>
    public void AttachTo(Transform parentTran, bool top = false)
    {
        m_Transform.SetParent(parentTran);
        if (top)
        {
            m_Transform.SetAsLastSibling();
        }
        else
        {
            m_Transform.SetAsFirstSibling();
        }

        // A zero anchored position and sizeDelta make the rect sit on and span exactly its
        // anchors. Scale is reset because SetParent keeps world scale and can leave a different
        // local scale.
        m_RectTransform.anchoredPosition3D = Vector3.zero;
        m_RectTransform.sizeDelta = Vector2.zero;
        m_Transform.localScale = Vector3.one;
    }

    public void ShowUI(Transform parentTran = null, object uiData = null, bool top = false)
    {
        if (parentTran != null)
        {
            AttachTo(parentTran, top);
        }
        else
        {
            // Without a new parent only the sibling order changes.
            if (top)
            {
                m_Transform.SetAsLastSibling();
            }
            else
            {
                m_Transform.SetAsFirstSibling();
            }
        }

        if (uiData != null)
        {
            // uiData must be a System.Action, or a cast failure throws InvalidCastException; null
            // leaves the previous callback in place.
            OnShowLineUI = (System.Action)uiData;
        }

        RefreshData();
        RefreshBuff();
        // The face loads once per Show/Free or Show/Hide cycle because Free and HideUI, which
        // release the image, clear the flag.
        if (!m_HasLoadedFace)
        {
            m_HasLoadedFace = true;
            RefreshFace();
        }

        // Made visible only after every field is filled; activation runs OnEnable, which adds the
        // listeners on first use.
        SetViewVisible(true);
    }
    /// <summary>
    /// Unlike HideUI, moves the panel back under the CommonUI root when it is elsewhere and drops
    /// the show-line callback.
    /// </summary>
    public void Free()
    {
        Transform rootTran = CommonUI.Instance.GetTransform();
        if (m_Transform.parent != rootTran)
        {
            m_Transform.SetParent(rootTran);
        }

        SetViewVisible(false);
        OnShowLineUI = null;
        m_HasLoadedFace = false;
        // Releasing the image together with clearing m_HasLoadedFace makes the next ShowUI load
        // the face again.
        m_FaceItem.RelaseImage();
    }
    public void HideUI()
    {
        SetViewVisible(false);
        m_HasLoadedFace = false;
        m_FaceItem.RelaseImage();

    }

    #region listener

    /// <summary>
    /// The event data is ignored and the click goes to the menu bar's role button handler.
    /// </summary>
    public void OnClickHead(BaseEventData data)
    {
        CommonUI.Instance.MenuBar.OnRoleBtnClick();
    }

    public void OnClickShowLineUI()
    {
        if (OnShowLineUI != null)
        {
            OnShowLineUI();
        }
    }

    #endregion listene


    private void RefreshData()
    {
        // With no main player the panel keeps whatever it last showed.
        if (GamePlayer.MainPlayer != null)
        {
            PlayerAttrData playerData = GamePlayer.MainPlayer.PlayerAttr.AttrData;
            GameLineInfo curLineInfo = WorldLogic.worldLogic.GameLineList.Find(lineInfo => lineInfo.Id == GamePlayer.MainPlayer.PlayerAttr.AttrData.CurLineId);

            // The VIP image is switched on first and hidden again below for non-VIP players, so a
            // player who gains VIP sees it again on refresh.
            m_VipLevel.gameObject.SetActive(true);

            // A found line's name is written back into the player data, so a later failed lookup
            // still shows the last known name.
            if (curLineInfo != null)
            {
                m_TxtLineName.text = curLineInfo.Name;
                playerData.CurLineName = curLineInfo.Name;
            }
            else
            {
                m_TxtLineName.text = playerData.CurLineName;
            }

            //设定VIP图像
            if (playerData.IsVip)
            {
                m_VipLevel.sprite = CommonUI.Instance.GetVipBigSprite(playerData.IsVip, playerData.VipLevel);
            }
            else
            {
                m_VipLevel.gameObject.SetActive(false);
            }


            m_RoleNameTxt.text = playerData.Name;
            m_TxtLevel.text = playerData.Level.ToString();
            m_SexImg.sprite = CommonUI.Instance.GetSexSmallSprite(playerData.Sex);
            // Resizes the image to the pixel size of the sex sprite.
            m_SexImg.SetNativeSize();
        }
    }

    private void RefreshBuff()
    {
        m_ShowBuffDatas = BuffLogic.Instance.GetSortedBuffs();
        // Keeps the first three sorted buffs: 5 buffs give GetRange(0, 3), 2 give GetRange(0, 2),
        // and none gives an empty list that hides every entry.
        m_ShowBuffDatas = m_ShowBuffDatas.GetRange(0, System.Math.Min(m_ShowBuffDatas.Count, 3));

        CheckCreateBuffItem();
    }


    private void RefreshFace()
    {
        // Requires GamePlayer.MainPlayer to be set.
        PlayerAttrData playerData = GamePlayer.MainPlayer.PlayerAttr.AttrData;
        m_FaceItem.InitImageItem(playerData.RoleId, playerData.Sex, playerData.Avatar);
    }

    private void SetViewVisible(bool flag)
    {
        this.gameObject.SetActive(flag);
    }

    /// <summary>
    /// Matches the pool to m_ShowBuffDatas, then binds each active entry to the buff at its index.
    /// </summary>
    private void CheckCreateBuffItem()
    {
        // Surplus entries are hidden, not destroyed: with 3 entries and 1 buff, entry 0 stays
        // active and entries 1 and 2 are switched off.
        if(m_BuffItems.Count > m_ShowBuffDatas.Count)
        {
            for(int i= 0;i<m_BuffItems.Count;i++)
            {
                m_BuffItems[i].gameObject.SetActive(i < m_ShowBuffDatas.Count);
            }
        }
        else
        {
            // Otherwise existing entries are switched on and missing ones are cloned. With 1 entry
            // and 3 buffs, entry 0 is activated and two clones are added; equal counts only
            // activate.
            int curCount = m_BuffItems.Count;
            for (int i = 0; i < m_ShowBuffDatas.Count; i++)
            {
                if(i< curCount)
                {
                    m_BuffItems[i].gameObject.SetActive(true);
                }
                else
                {
                    GameObject uiGo = Instantiate(m_BuffItemPrefab.gameObject);
                    m_BuffItems.Add(uiGo.GetComponent<BuffItem>());
                }
            }
        }

        // Active entries are parented under the buff container, with position and scale reset on
        // each refresh. Using i to index m_ShowBuffDatas relies on the active entries being the
        // first ones in the pool.
        for(int i=0;i<m_BuffItems.Count;i++)
        {
            if(m_BuffItems[i].gameObject.activeSelf)
            {
                BuffItem tempItem = m_BuffItems[i];
                Transform itemTrans = tempItem.gameObject.transform;

                itemTrans.SetParent(m_BuffContainer);
                itemTrans.localPosition = Vector3.zero;
                itemTrans.localScale = Vector3.one;

                tempItem.BuffData = m_ShowBuffDatas[i] ;
            }
        }        
    }
}

/*
 * Shows the love-value exchange shop. It has a pooled list of item rows built from the activity's
 * exchange table, the player's love value, a countdown to the shop's end, and a preview model of
 * the player that rows can dress and undress. On enable, a coroutine builds a copy of the main
 * player and renders it through its UI camera into m_ModelView; on disable that copy is destroyed.
 * Rows call SelectItem, UnSelectItem, OnTryOnCloth and OnTryOffCloth back on this view, which
 * keeps the one selected id in m_CurSelectedId.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class CoupleExchangeView : MonoBehaviour
{
    [SerializeField] private CoupleMallItem m_Prefab;
    [SerializeField] private Transform m_UnActiveRoot;
    [SerializeField] private RectTransform m_ItemContainer;
    [SerializeField] private Text m_LoveValue;
    [SerializeField] private Text m_TimeText;
    [SerializeField] private CoupleIdentifyView m_CoupleIdentifyView;
    private float m_CurTime;

    [SerializeField] private Transform m_TopLeftShowModel;
    [SerializeField] private Transform m_BottomRightShowModel;
    [SerializeField] private FittingZoom m_FittingZoom;
    [SerializeField] private RawImage m_ModelView;

    /// <summary>
    /// Pool of spare rows parked under m_UnActiveRoot; m_Elems holds the rows currently shown, in
    /// table order.
    /// </summary>
    private List<CoupleMallItem> m_UnActiveElems = new List<CoupleMallItem>();
    private List<CoupleMallItem> m_Elems = new List<CoupleMallItem>();
    /// <summary>
    /// -1 means no row is selected.
    /// </summary>
    private int m_CurSelectedId = -1;

    private GamePlayer m_Player;

    private void OnEnable()
    {
        // Rebuilds the preview model every time the view is shown.
        ResetUI();

        EventManager.AddL2UEventListener("L2U_RefreshOwnMoney", RefreshOwnMoney);
    }

    private void OnDisable()
    {
        HideUI();

        EventManager.RemoveL2UEventListener("L2U_RefreshOwnMoney", RefreshOwnMoney);

    }

    private void Update()
    {
        if (Time.time - m_CurTime > 1)
        {
            m_CurTime = Time.time;
            TimeSpan timeLeft = ActivityLogic.Instance.GetActivityData().LoveDateData.dtActivityUIEndCountldown -
                                ServerTime.Instance.CurServerTime;
            if (timeLeft.TotalSeconds <= 0)
            {
                timeLeft = TimeSpan.Zero;
            }

            double leftTotalSeconds = timeLeft.TotalSeconds;

            // Same zero clamp and hh:mm:ss split as the main panel's countdown, prefixed with a
            // localized label.
            m_TimeText.text = SystemTips.GetTipsContent("Couple_ExchangeLeftTime") + " : " +
                              string.Format("{0:00}:{1:00}:{2:00}",
                                  (int)(leftTotalSeconds / 3600),
                                  (int)(leftTotalSeconds % 3600 / 60),
                                  (int)(leftTotalSeconds % 60));
        }
    }


    public void RefreshView()
    {
        m_LoveValue.text = GamePlayer.MainPlayer.PlayerAttr.AttrData.LoveValue.ToString();
        // Drops the selection and rebuilds every row, so no row stays highlighted from an earlier
        // visit.
        m_CurSelectedId = -1;
        ClearAllElem();
        CheckCreateElem(m_ItemContainer);
    }

    private void RefreshOwnMoney()
    {
        m_LoveValue.text = GamePlayer.MainPlayer.PlayerAttr.AttrData.LoveValue.ToString();
    }

    private void ClearAllElem()
    {
        // Moves every shown row into the pool and reparents the whole pool under the inactive
        // root; rows are kept for reuse, not destroyed.
        m_UnActiveElems.AddRange(m_Elems);
        for (int i = 0; i < m_UnActiveElems.Count; i++)
        {
            m_UnActiveElems[i].gameObject.transform.SetParent(m_UnActiveRoot);
        }

        m_Elems.Clear();
    }

    private void CheckCreateElem(RectTransform parent)
    {
        List<StaticData.LoverDateExchangeConf> exchangeConfs = new List<StaticData.LoverDateExchangeConf>(ActivityLogic.Instance.GetActivityData().LoverDateExchangeStaticDic.Values);
        // Starts at m_Elems.Count, which is 0 after ClearAllElem, so one row is made per exchange
        // entry, in the order the dictionary's Values enumerate.
        for (int i = m_Elems.Count; i < exchangeConfs.Count; i++)
        {
            CoupleMallItem elem;
            // Takes pooled rows from the front first and clones the prefab only when the pool is
            // empty.
            if (m_UnActiveElems.Count > 0)
            {
                elem = m_UnActiveElems[0];
                m_UnActiveElems.RemoveAt(0);
                elem.transform.SetParent(parent);
            }
            else
            {
                GameObject cloned = Instantiate(m_Prefab.gameObject);
                cloned.transform.SetParent(parent);
                cloned.transform.localPosition = Vector3.zero;
                cloned.transform.localScale = Vector3.one;
                elem = cloned.GetComponent<CoupleMallItem>();
            }

            elem.InitItem(exchangeConfs[i], this);
            m_Elems.Add(elem);
        }
    }

    public void OnClickQuitBtn()
    {
        CoupleDateControl.Instance.OnCloseExchangeView();
    }

    public void SelectItem(int Id)
    {
        if (m_CurSelectedId != Id)
        {
            m_CurSelectedId = Id;
            // Each row compares the id with its own entry id and shows or hides its highlight and
            // buttons.
            for (int i = 0; i < m_Elems.Count; i++)
            {
                m_Elems[i].ChangeHightLightState(m_CurSelectedId);
            }
        }
    }

    public void UnSelectItem(int Id)
    {
        // Clears any selection on all rows, whatever id is passed; it does nothing when no row is
        // selected.
        if (m_CurSelectedId != -1)
        {
            m_CurSelectedId = -1;
            for (int i = 0; i < m_Elems.Count; i++)
            {
                m_Elems[i].ChangeHightLightState(m_CurSelectedId);
            }
        }
    }

    public void OnClose()
    {
        gameObject.SetActive(false);
    }

    public void OnClickResumeBtn()
    {
        // Resets the preview's clothes; the body rebuild runs as a coroutine on the global game
        // object, not on this view.
        if (m_Player != null)
        {
            m_Player.RoleFitting.InitClothInfo();
            GameMain.maingame.StartCoroutine(m_Player.RoleFitting.InitClothBody());
        }
    }

    /// <summary>
    /// Creates the preview player once and tries on every attribute whose key names an item type.
    /// It then steps the body build one step per frame before linking the camera's render texture
    /// to m_ModelView.
    /// </summary>
    IEnumerator CreateRole()
    {
        if (m_Player == null)
        {
            m_Player = GamePlayer.CreatePlayer(GamePlayer.MainPlayer.PlayerAttr.AttrData, false);
        }

        List<string> keys = new List<string>(GamePlayer.MainPlayer.PlayerAttr.AttrData.GetAttrDic().Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            // Only attribute keys that match an item type name hold item ids; other keys are
            // skipped.
            if (Enum.IsDefined(typeof(StaticData.EItemType), keys[i]))
            {
                int itemId = GamePlayer.MainPlayer.PlayerAttr.AttrData.GetAttrOfInt(keys[i]);
                StaticData.ItemStaticData itemData = GlobalFunc.GetStaticDataById<StaticData.ItemStaticData>(itemId);
                if (itemData != null)
                {
                    m_Player.RoleFitting.TryOnClothLogic(itemData);
                }
            }
        }

        IEnumerator itor = m_Player.CreateBody(EGameLayer.Player_UIBody);
        // Steps the nested enumerator by hand, waiting one frame per step; the values it yields
        // are not passed on.
        while (itor.MoveNext())
        {
            yield return null;
        }
        //显示到UI
        Vector2 sizeDelta = m_ModelView.transform.GetComponent<RectTransform>().rect.size;
        // The camera frames the area between the two marker transforms at the size of the model
        // view's rect.
        Camera roleCamera = m_Player.CreateUICamera(m_TopLeftShowModel.position, m_BottomRightShowModel.position,
            sizeDelta);
        m_FittingZoom.TargetPlayer = m_Player;
        m_Player.RoleAni.PlayerJustStand();

        m_ModelView.texture = roleCamera.targetTexture;
        m_ModelView.gameObject.SetActive(true);
    }

    IEnumerator TryOnCloth(StaticData.ItemStaticData item)
    {
        // Same frame-by-frame stepping for a single try-on; TryOffCloth below does the same for
        // taking one off.
        IEnumerator itor = m_Player.RoleFitting.TryOnCloth(item);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    IEnumerator TryOffCloth(StaticData.ItemStaticData item)
    {
        IEnumerator itor = m_Player.RoleFitting.TryOffCloth(item);
        while (itor.MoveNext())
        {
            yield return null;
        }

    }

    public void OnTryOnCloth(StaticData.ItemStaticData item)
    {
        StartCoroutine(TryOnCloth(item));
    }

    public void OnTryOffCloth(StaticData.ItemStaticData item)
    {
        StartCoroutine(TryOffCloth(item));
    }

    private void ResetUI()
    {
        m_ModelView.gameObject.SetActive(false);
        StartCoroutine(CreateRole());
    }

    private void HideUI()
    {
        // Destroys the preview player and clears the texture, so the next enable builds a new one.
        if (m_Player != null)
        {
            GamePlayer.DestoryPlayer(m_Player);
            m_Player = null;
        }
        m_ModelView.texture = null;
    }
}

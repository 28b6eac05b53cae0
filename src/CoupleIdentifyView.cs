/*
 * Entry screen of the dating activity, offering a solo route, a couple route, the exchange shop,
 * rules popups and an invite-box toggle. RefreshView enables the couple button only when the
 * player has a couple or an assigned lover, and otherwise enables the solo button and toggle; it
 * disables both routes when the activity is closed. Both route buttons open the main panel when
 * already dating. From the initial status, the solo route requests a candidate list and the couple
 * route opens the invite view for the partner. The candidate list response is handled only while
 * this view is enabled and opens the selection view. An advert image is loaded from an atlas and
 * applied in Update once the atlas is ready.
 */
using Protocols;
using ClientDataModel;
using UnityEngine;
using UnityEngine.UI;

public class CoupleIdentifyView : MonoBehaviour
{
    [SerializeField] private Button m_SingleBtn;
    [SerializeField] private Button m_CoupleBtn;
    [SerializeField] private Text m_DetailText;
    [SerializeField] private Toggle m_Toggle;
    [SerializeField] private SelectCoupleView m_SelectCoupleView;
    [SerializeField] private CoupleExchangeView m_CoupleExchangeView;
    [SerializeField] private CoupleDateMainView m_MainView;
    [SerializeField] private Image m_BgImage;
    [SerializeField] private GameObject m_Effect;
    [SerializeField] private GameObject m_SystemInfoPreb;

    private AtlasLoader m_AtlasLoader;
    private string m_IconName = string.Empty;
    /// <summary>
    /// False while an atlas load is pending; Update applies the sprite once and sets it back to
    /// true.
    /// </summary>
    bool IconSet = true;

    private SystemIntro m_SystemIntro;

    private void OnEnable()
    {
        EventManager.AddL2UEventListener<Protocols.PlayerLoverDateListRsp>("L2U_PlayerLoverDateListRsp",
            HandlePlayerLoverDateListRsp);
    }

    private void OnDisable()
    {
        EventManager.RemoveL2UEventListener<Protocols.PlayerLoverDateListRsp>("L2U_PlayerLoverDateListRsp",
            HandlePlayerLoverDateListRsp);
    }

    private SystemIntro SystemIntro
    {
        get
        {
            if (m_SystemIntro == null)
            {
                GameObject go = Instantiate(m_SystemInfoPreb);
                go.transform.SetParent(transform.parent);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;

                RectTransform rt = go.GetComponent<RectTransform>();
                rt.anchoredPosition3D = Vector3.zero;
                rt.sizeDelta = Vector2.zero;

                m_SystemIntro = go.GetComponent<SystemIntro>();
            }

            return m_SystemIntro;
        }
    }

    public void RefreshView()
    {
        // Having a couple, or a lover in the date data, counts as having an invite.
        bool haveInvite = CoupleDateLogic.Instance.HasCouple();
        if (haveInvite == false)
        {
            haveInvite = ActivityLogic.Instance.GetActivityData().LoveDateData.lover != null;
        }

        m_SingleBtn.interactable = !haveInvite;
        m_Toggle.interactable = !haveInvite;
        if (!haveInvite)
        {
            // The toggle shows the inverse of the stored ShowLoverDateInviteBox flag, and
            // OnClickToggle writes it back inverted.
            m_Toggle.isOn = !ActivityLogic.Instance.GetActivityData().ShowLoverDateInviteBox;
        }
        m_CoupleBtn.interactable = haveInvite;

        PlayerActivityStatus playerActivityStatus = ActivityLogic.Instance.GetActivityData().GetActivityStatusByType(StaticData.ACTIVITY_TYPE.CoupleDate);
        // A closed activity overrides the button states chosen above.
        if (playerActivityStatus.activityStatus == ACTIVITY_STATUS_TYPE.CLOSED)
        {
            m_SingleBtn.interactable = false;
            m_CoupleBtn.interactable = false;
        }

        m_DetailText.text = SystemTips.GetIntroContent("Couple_LoveDateRule");
        LoadIconResource();
        ShowEffect();
    }

    public void ShowEffect()
    {
        m_Effect.SetActive(true);
    }

    public void HideEffect()
    {
        m_Effect.SetActive(false);
    }

    public void OnClickSingleBtn()
    {
        switch (ActivityLogic.Instance.GetActivityData().LoveDateData.status)
        {
            case ELoveDateStatus.Dating:
                m_MainView.gameObject.SetActive(true);
                m_MainView.RefreshView();
                gameObject.SetActive(false);
                break;
            case ELoveDateStatus.Init:
                m_SelectCoupleView.SetLocation(false);
                // The reply comes back through the L2U_PlayerLoverDateListRsp event handled below;
                // SetLocation(false) is applied before the request is sent.
                ActivityLogic.Instance.SendPlayerLoverDateListReq(0);
                break;
        }
    }

    private void HandlePlayerLoverDateListRsp(PlayerLoverDateListRsp rsp)
    {
        if (rsp.code == Protocols.Error.ErrorID.Success)
        {
            // Needs both a positive total and a non-empty list; otherwise a no-players box is
            // shown.
            if (rsp.total > 0 && rsp.lovers.Count > 0)
            {
                m_SelectCoupleView.gameObject.SetActive(true);
                m_SelectCoupleView.RefreshView(rsp.lovers, false);
                HideEffect();
            }
            else
            {
                CommonUI.Instance.TipsBox.ShowOKTipsBox(
                    new TipsBoxContent(SystemTips.GetTipsContent("Couple_NoPlayers"), string.Empty, null), null, false);
            }
        }
        else if (rsp.code == Protocols.Error.ErrorID.CoupleDateLevelNotEnough)
        {
            // The level error fills its tip with the configured opening level.
            CommonUI.Instance.BubbleTips.Push(
                SystemTips.GetTipsContent(rsp.code.ToString(), new string[]
                {
                    ServerSetting.LoverDateSetting.activityOpenLevel.ToString()
                }), false);
        }
        else
        {
            CommonUI.Instance.BubbleTips.Push(SystemTips.GetTipsContent(rsp.code.ToString()),
                false);
        }

    }

    public void OnClickCoupleBtn()
    {
        switch (ActivityLogic.Instance.GetActivityData().LoveDateData.status)
        {
            case ELoveDateStatus.Dating:
                m_MainView.gameObject.SetActive(true);
                m_MainView.RefreshView();
                gameObject.SetActive(false);
                break;
            case ELoveDateStatus.Init:
                // Invites the other member of the couple, found from the player's role id.
                CommonUI.Instance.LoveInviteControl.ShowInvitedView(
                    CoupleLogic.Instance.MyCoupleData.GetCoupleData().GetLoverId(GamePlayer.MainPlayer.PlayerAttr.AttrData.RoleId));
                break;
        }
    }

    public void OnClickExchangeBtn()
    {
        m_CoupleExchangeView.gameObject.SetActive(true);
        m_CoupleExchangeView.RefreshView();
        gameObject.SetActive(false);
    }

    public void OnClickToggle(Toggle toggle)
    {
        ActivityLogic.Instance.GetActivityData().ShowLoverDateInviteBox = !toggle.isOn;
    }

    public void OnClickQuitBtn()
    {
        if (CoupleDateControl.Instance != null)
        {
            CoupleDateControl.Instance.Quit();
        }
    }

    public void OnClickTipButton()
    {
        // The effect is hidden while the rules popup is open and shown again by the popup's close
        // action.
        SystemIntro.SetCloseAction(delegate { ShowEffect(); });
        HideEffect();
        SystemIntro.ShowView(SystemTips.GetIntroContent("Couple_LoveDateIntro"));
    }

    private void LoadIconResource()
    {
        m_IconName = "yuehui_gg_1";

        // Loading does not finish here; clearing IconSet makes Update poll AssetReady each frame
        // until the sprite is applied.
        m_AtlasLoader = AtlasLoader.LoadAtlas("guanggao_tw");
        IconSet = false;
    }

    void Update()
    {
        if (!IconSet && m_AtlasLoader != null && m_AtlasLoader.AssetReady)
        {
            // The sprite is looked up by its lowercased name; a missing sprite hides the
            // background image.
            string iconName = m_IconName.ToLower();
            Sprite spr = m_AtlasLoader.GetSprite(iconName);
            if (spr != null)
            {
                m_BgImage.sprite = spr;
                m_BgImage.gameObject.SetActive(true);
                m_BgImage.SetNativeSize();
            }
            else
            {
                m_BgImage.gameObject.SetActive(false);
            }
            IconSet = true;
        }
    }
}

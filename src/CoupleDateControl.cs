using ClientDataModel;
using UnityEngine;

/// <summary>
/// The date event's window: the entry screen, the love-point shop and the main screen side by
/// side; it opens on the entry screen, and on the entry screen a date that starts opens the main
/// screen. Instance is the shown window, else null.
/// </summary>
public class CoupleDateControl : UIWindow
{
    [SerializeField] private CoupleIdentifyView m_IdentifyView;
    [SerializeField] private CoupleExchangeView m_ExchangeView;
    [SerializeField] private CoupleDateMainView m_MainView;
    [SerializeField] private SelectCoupleView m_SelectCoupleView;

    public static CoupleDateControl Instance { get; private set; }

    protected override void PrepareToShow(object uiData)
    {
        Instance = this;
        // The placeholders nest the shop and the main screen in the entry screen, which hides itself
        // when it opens them.
        m_ExchangeView.transform.SetParent(transform, false);
        m_MainView.transform.SetParent(transform, false);
        m_ExchangeView.gameObject.SetActive(false);
        m_MainView.gameObject.SetActive(false);
        m_SelectCoupleView.gameObject.SetActive(false);
    }

    protected override void ReadyToShow(object uiData)
    {
        ShowIdentifyView();
    }

    protected override void AlreadyHide()
    {
        Instance = null;
    }

    protected override void OnDoEnable()
    {
        EventManager.AddL2UEventListener("L2U_PlayerLoverDateStateNtf", HandleLoverDateStateNtf);
    }

    protected override void OnDoDisable()
    {
        EventManager.RemoveL2UEventListener("L2U_PlayerLoverDateStateNtf", HandleLoverDateStateNtf);
    }

    private void HandleLoverDateStateNtf()
    {
        if (ActivityLogic.Instance.GetActivityData().LoveDateData.status == ELoveDateStatus.Dating && m_IdentifyView.gameObject.activeSelf)
        {
            m_SelectCoupleView.gameObject.SetActive(false);
            m_IdentifyView.gameObject.SetActive(false);
            m_MainView.gameObject.SetActive(true);
            m_MainView.RefreshView();
        }
    }

    public void Quit()
    {
        UIManager.HideUI(WndID);
    }

    public void OnCloseExchangeView()
    {
        m_ExchangeView.gameObject.SetActive(false);
        ShowIdentifyView();
    }

    private void ShowIdentifyView()
    {
        m_IdentifyView.gameObject.SetActive(true);
        m_IdentifyView.RefreshView();
    }
}

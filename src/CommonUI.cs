using Protocols;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared UI over every window: tips boxes, net wait, loading screens, exit box, guide, record.
/// The first use of Instance makes the persistent "CommonUI" object; each control is a component
/// on a child of it, hidden until used.
/// </summary>
public class CommonUI : MonoBehaviour
{
    private static CommonUI s_Instance = null;
    public static CommonUI Instance
    {
        get
        {
            if (s_Instance == null)
            {
                GameObject go = new GameObject("CommonUI");
                DontDestroyOnLoad(go);
                s_Instance = go.AddComponent<CommonUI>();
            }
            return s_Instance;
        }
    }

    private TipsBoxControl m_TipsBox;
    private NetWaitControl m_NetWaitControl;
    private LoadingControl m_LoadingControl;
    private SceneLoadingControl m_SceneLoadingControl;
    private GameExitControl m_GameExitControl;
    private CommonGuideControl m_CommonGuide;
    private CommonRecordControl m_CommonRecord;
    private BeInvitedSceneView m_BeInvitedSceneView;
    private ExpressLoveControl m_ExpressLoveControl;
    private AchievementTipsControl m_AchievementTips;
    private ItemDetailView m_ItemDetailView;
    [SerializeField]
    private Sprite m_MedalDefaultSprite;
    private AttachPanelControl m_OperatePanel;
    private AttachPanelControl m_PersonalBoard;
    private AttachPanelControl m_WishView;
    private MsgBoxControl m_MsgBox;
    private MsgBoxBtnControl m_MsgBoxBtn;
    private BubbleTipsControl m_BubbleTips;
    private TieshiTipsControl m_TieshiTips;
    private AnnounceTipsControl m_AnnounceTips;
    private VipControl m_VipControl;
    private VipEntry m_VipEntry;
    // Element 0 is the badge of a non-member, element n that of VIP level n.
    [SerializeField]
    private Sprite[] m_VipSmallSprites;
    [SerializeField]
    private Sprite[] m_VipBigSprites;
    private BuffTips m_BuffTips;

    public TipsBoxControl TipsBox { get { return m_TipsBox; } }
    public NetWaitControl NetWaitControl { get { return m_NetWaitControl; } }
    public LoadingControl LoadingControl { get { return m_LoadingControl; } }
    public SceneLoadingControl SceneLoadingControl { get { return m_SceneLoadingControl; } }
    public GameExitControl GameExitControl { get { return m_GameExitControl; } }
    public CommonGuideControl CommonGuide { get { return m_CommonGuide; } }
    public CommonRecordControl CommonRecord { get { return m_CommonRecord; } }
    public BeInvitedSceneView BeInvitedSceneView { get { return m_BeInvitedSceneView; } }
    public ExpressLoveControl ExpressLoveControl { get { return m_ExpressLoveControl; } }
    public AchievementTipsControl AchievementTips { get { return m_AchievementTips; } }
    public ItemDetailView ItemDetailView { get { return m_ItemDetailView; } }
    public AttachPanelControl OperatePanel { get { return m_OperatePanel; } }
    public AttachPanelControl PersonalBoard { get { return m_PersonalBoard; } }
    public AttachPanelControl WishView { get { return m_WishView; } }
    public MsgBoxControl MsgBox { get { return m_MsgBox; } }
    public MsgBoxBtnControl MsgBoxBtn { get { return m_MsgBoxBtn; } }
    public BubbleTipsControl BubbleTips { get { return m_BubbleTips; } }
    public TieshiTipsControl TieshiTips { get { return m_TieshiTips; } }
    public AnnounceTipsControl AnnounceTips { get { return m_AnnounceTips; } }
    public VipControl VipControl { get { return m_VipControl; } }
    public VipEntry VipEntry { get { return m_VipEntry; } }
    public BuffTips BuffTips { get { return m_BuffTips; } }

    public Sprite GetMedalDefaultSprite()
    {
        return m_MedalDefaultSprite;
    }

    [SerializeField]
    private Sprite[] m_GuildBadges;

    public Sprite GetGuildBadge(int index)
    {
        return m_GuildBadges[index];
    }

    /// <summary>
    /// Makes a child object named name under parent, carrying a new T.
    /// </summary>
    public static T CreateChild<T>(Transform parent, string name) where T : Component
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    public Sprite GetVipSmallSprite(bool isVip, int vipLevel)
    {
        return m_VipSmallSprites[isVip ? vipLevel : 0];
    }

    public Sprite GetVipBigSprite(bool isVip, int vipLevel)
    {
        return m_VipBigSprites[isVip ? vipLevel : 0];
    }

    public GameObject SpawnVipEffect(int vipLevel)
    {
        return (GameObject)Instantiate(Resources.Load("Effect/VipEffect" + vipLevel));
    }

    public Transform GetTransform()
    {
        return transform;
    }

    /// <summary>
    /// Returns the parts attached to windows, before the windows are destroyed.
    /// </summary>
    public void AllFree()
    {
        m_CommonGuide.Free();
        m_MsgBoxBtn.Free();
        m_VipEntry.Free();
        m_RoleBriefInfoUI.Free();
    }

    /// <summary>
    /// Drops what the last session left on screen.
    /// </summary>
    public void ClearUIDatas()
    {
        m_TipsBox.HideAllTipsBox(true);
        m_NetWaitControl.StopWaiting();
        m_LoadingControl.HideViolently();
    }

    private void Awake()
    {
        m_TipsBox = AddControl<TipsBoxControl>("TipsBox");
        m_NetWaitControl = AddControl<NetWaitControl>("NetWait");
        m_LoadingControl = AddControl<LoadingControl>("Loading");
        m_SceneLoadingControl = AddControl<SceneLoadingControl>("SceneLoading");
        m_GameExitControl = AddControl<GameExitControl>("GameExit");
        m_CommonGuide = AddControl<CommonGuideControl>("CommonGuide");
        m_CommonRecord = AddControl<CommonRecordControl>("CommonRecord");
        m_BeInvitedSceneView = AddControl<BeInvitedSceneView>("BeInvitedScene");
        m_ExpressLoveControl = AddControl<ExpressLoveControl>("ExpressLove");
        // Achievement tips wait in their own queue, so their control stays active.
        m_AchievementTips = CreateChild<AchievementTipsControl>(transform, "AchievementTips");
        m_ItemDetailView = AddControl<ItemDetailView>("ItemDetailView");
        m_OperatePanel = AddControl<AttachPanelControl>("OperatePanel");
        m_PersonalBoard = AddControl<AttachPanelControl>("PersonalBoard");
        m_WishView = AddControl<AttachPanelControl>("WishView");
        // The inbox's placeholders join its view and icon button to it; a window attaches the button.
        m_MsgBox = CreateChild<MsgBoxControl>(transform, "MsgBox");
        m_MsgBoxBtn = m_MsgBox.GetComponentInChildren<MsgBoxBtnControl>(true);
        m_BubbleTips = AddTipsControl<BubbleTipsControl>("BubbleTips");
        m_TieshiTips = AddTipsControl<TieshiTipsControl>("TieshiTips");
        AddAnnounceTips();
        m_VipControl = AddControl<VipControl>("VipControl");
        // Left active: its Start hides it before a window shows it.
        m_VipEntry = CreateChild<VipEntry>(transform, "VipEntry");
        m_LoveInviteControl = AddControl<LoveInviteControl>("LoveInvite");
        // The buff tip hides itself on Start.
        m_BuffTips = CreateChild<BuffTips>(transform, "BuffTips");
        m_ApplyFriendTipsBox = CreatePart<ApplyFriendTipsBox>(transform, "ApplyFriendTips");
        m_BeApplyFriendTipsBox = CreatePart<BeApplyFriendTipsBox>(transform, "BeApplyFriendTips");
        m_ChangeRemarkName = CreatePart<ChangeRemarkName>(transform, "ChangeRemarkName");
        m_RoleBriefInfoUI = CreatePart<RoleBriefInfoUI>(transform, "RoleBriefInfo");
        m_MenuBar = AddControl<MenuBar>("MenuBar");
    }

    /// <summary>
    /// Gives the tip prefab of a new T its Text child before T wakes and copies the prefab.
    /// </summary>
    private T AddTipsControl<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(transform, false);
        go.SetActive(false);
        T control = go.AddComponent<T>();
        Transform preb = go.transform.Find("m_TipItemPreb");
        CreateChild<Text>(preb, "Text");
        preb.gameObject.SetActive(false);
        go.SetActive(true);
        return control;
    }

    /// <summary>
    /// The announcement banner wakes on a Canvas; its scrolling text gets a bar of its own.
    /// </summary>
    private void AddAnnounceTips()
    {
        GameObject go = new GameObject("AnnounceTips", typeof(RectTransform), typeof(Canvas));
        go.transform.SetParent(transform, false);
        m_AnnounceTips = go.AddComponent<AnnounceTipsControl>();
        go.transform.Find("m_NormalText").SetParent(CreateChild<RectTransform>(go.transform, "NormalBar"), false);
        m_AnnounceTips.HideCurTips();
    }

    private T AddControl<T>(string name) where T : Component
    {
        T control = CreateChild<T>(transform, name);
        control.gameObject.SetActive(false);
        return control;
    }

    // The friend dialogs and the role brief panel: persistent parts that hide themselves.
    private ApplyFriendTipsBox m_ApplyFriendTipsBox;
    private BeApplyFriendTipsBox m_BeApplyFriendTipsBox;
    private ChangeRemarkName m_ChangeRemarkName;
    private RoleBriefInfoUI m_RoleBriefInfoUI;
    private MenuBar m_MenuBar;

    public ApplyFriendTipsBox ApplyFriendTipsBox { get { return m_ApplyFriendTipsBox; } }
    public BeApplyFriendTipsBox BeApplyFriendTipsBox { get { return m_BeApplyFriendTipsBox; } }
    public ChangeRemarkName ChangeRemarkName { get { return m_ChangeRemarkName; } }
    public RoleBriefInfoUI RoleBriefInfoUI { get { return m_RoleBriefInfoUI; } }
    public MenuBar MenuBar { get { return m_MenuBar; } }

    private LoveInviteControl m_LoveInviteControl;
    public LoveInviteControl LoveInviteControl { get { return m_LoveInviteControl; } }
    // By ESex value.
    [SerializeField]
    private Sprite[] m_SexSmallSprites;

    public Sprite GetSexSmallSprite(ESex sex)
    {
        return m_SexSmallSprites[(int)sex];
    }

    /// <summary>
    /// Makes a part as its prefab is instantiated: filled as a root of its own, then put under parent.
    /// </summary>
    public static T CreatePart<T>(Transform parent, string name) where T : Component
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        T part = go.AddComponent<T>();
        go.transform.SetParent(parent, false);
        return part;
    }
}

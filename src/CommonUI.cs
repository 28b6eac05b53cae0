using Protocols;
using UnityEngine;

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

    public Sprite GetMedalDefaultSprite()
    {
        return m_MedalDefaultSprite;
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
    }

    private T AddControl<T>(string name) where T : Component
    {
        T control = CreateChild<T>(transform, name);
        control.gameObject.SetActive(false);
        return control;
    }

    // By ESex value.
    [SerializeField]
    private Sprite[] m_SexSmallSprites;

    public Sprite GetSexSmallSprite(ESex sex)
    {
        return m_SexSmallSprites[(int)sex];
    }
}

/*
 * Floating button that signals unread messages in the message box; it survives scene loads and can
 * be re-parented by AttachTo and Free. NoticeMsgBox takes the icon type of the first unread
 * message from MsgBoxControl. It shows that type's sprite from MsgBoxView with a pulsing scale
 * tween, or the default sprite at normal scale when nothing is unread. Clicking opens the message
 * box on top.
 */
using UnityEngine;
using UnityEngine.UI;

public class MsgBoxBtnControl : MonoBehaviour, IStaticAttachedCommonUI
{
    [SerializeField] private MsgBoxControl m_MsgBoxControl;
    [SerializeField] private MsgBoxView m_MsgBoxView;
    [SerializeField] private Image m_Image;

    private Transform m_Transform;
    private RectTransform m_RectTransform;
    private TweenScale m_MsgBoxBtnTween;

    private void Awake()
    {
        // Kept across scene loads; Free returns it to the CommonUI root rather than destroying it.
        DontDestroyOnLoad(gameObject);

        m_Transform = transform;
        m_RectTransform = GetComponent<RectTransform>();

        SetViewVisible(false);
    }

    public void AttachTo(Transform parentTran, bool top = false)
    {
        m_Transform.SetParent(parentTran);
        if (top)
            m_Transform.SetAsLastSibling();

        // SetParent keeps world position by default, so position, size delta and scale are reset
        // to local defaults under the new parent.
        m_RectTransform.anchoredPosition3D = Vector3.zero;
        m_RectTransform.sizeDelta = Vector2.zero;
        m_Transform.localScale = Vector3.one;
    }

    public void ShowUI(Transform parentTran = null, object uiData = null, bool top = false)
    {
        if (parentTran != null)
            AttachTo(parentTran, top);
        else if (top)
            m_Transform.SetAsLastSibling();

        // Refreshes the icon from the current list before showing.
        NoticeMsgBox(m_MsgBoxControl.GetMsgBoxShakeStatus());

        SetViewVisible(true);
    }

    public void HideUI()
    {
        SetViewVisible(false);
    }

    public void Free()
    {
        Transform rootTran = CommonUI.Instance.GetTransform();
        if (m_Transform.parent != rootTran)
            m_Transform.SetParent(rootTran);

        SetViewVisible(false);
    }

    public void NoticeMsgBox(EMsgBoxItemIconType iconType)
    {
        if (iconType == EMsgBoxItemIconType.None)
        {
            // The tween may have stopped mid-pulse, so it is disabled and the scale restored to 1.
            if (m_MsgBoxBtnTween != null)
                m_MsgBoxBtnTween.enabled = false;
            m_Image.gameObject.transform.localScale = Vector3.one;

            m_Image.sprite = m_MsgBoxView.GetIconByType(EMsgBoxItemIconType.Default);
            m_Image.SetNativeSize();
        }
        else
        {
            m_Image.sprite = m_MsgBoxView.GetIconByType(iconType);
            m_Image.SetNativeSize();

            if (m_MsgBoxBtnTween != null)
                m_MsgBoxBtnTween.enabled = true;

            m_Image.gameObject.transform.localScale = Vector3.one;
            // Pulses the icon between scale 1 and 0.8 in a linear ping-pong of 0.3 seconds; the
            // stored reference is replaced by this new tween.
            m_MsgBoxBtnTween = TweenScale.Tween(m_Image.gameObject, new Vector3(0.8f, 0.8f, 1f), EaseType.Linear, LoopType.Pingpong, 0.3f, new TweenFinishCB(() => { }));
        }
    }

    private void SetViewVisible(bool flag)
    {
        // Only the image object is toggled, so this component's own GameObject stays active.
        m_Image.gameObject.SetActive(flag);
    }

    public void OnMsgBoxBtnClick()
    {
        m_MsgBoxControl.ShowUI(null, null, true);
    }
}

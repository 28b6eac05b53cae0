/*
 * Drives one reusable dialog. Awake finds the text and button children and wires each button to
 * OnClick with a lambda that reads the callback field at click time. Because of this, each Show
 * call only stores new callbacks and never adds listeners. Callbacks from an earlier show stay
 * stored, but their buttons are hidden.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tips box: a message with an OK button, or with Yes and No buttons. A click hides the box
/// and then runs that button's callback, which may show the box again.
/// </summary>
public class TipsBoxControl : MonoBehaviour
{
    private Text m_Text;
    private Button m_OKBtn;
    private Button m_YesBtn;
    private Button m_NoBtn;
    private Text m_YesText;
    private Text m_NoText;

    private Action m_OnOK;
    private Action m_OnYes;
    private Action m_OnNo;

    public void ShowOKTipsBox(TipsBoxContent content, Action onOK = null, bool top = false)
    {
        Show(content, true);
        // A null onOK makes the OK click only hide the box.
        m_OnOK = onOK;
    }

    public void ShowYesNoTipsBox(TipsBoxContent content, Action onYes, Action onNo = null, bool top = false)
    {
        // Empty label texts are passed, so this overload blanks the Yes and No button labels.
        ShowYesNoTipsBox(content, string.Empty, onYes, string.Empty, onNo, top);
    }

    public void ShowYesNoTipsBox(TipsBoxContent content, Action<object> onYes, object data)
    {
        // data is captured now and handed to onYes on the Yes click. No gets no callback, so it
        // only hides the box.
        ShowYesNoTipsBox(content, () => onYes(data));
    }

    public void ShowYesNoTipsBox(TipsBoxContent content, string yesText, Action onYes, string noText, Action onNo = null, bool top = false)
    {
        Show(content, false);
        m_YesText.text = yesText;
        m_NoText.text = noText;
        m_OnYes = onYes;
        m_OnNo = onNo;
    }

    public void HideAllTipsBox(bool force)
    {
        gameObject.SetActive(false);
    }

    private void Show(TipsBoxContent content, bool isOK)
    {
        m_Text.text = content.Text;
        m_OKBtn.gameObject.SetActive(isOK);
        m_YesBtn.gameObject.SetActive(!isOK);
        m_NoBtn.gameObject.SetActive(!isOK);
        gameObject.SetActive(true);
    }

    private void OnClick(Action callback)
    {
        gameObject.SetActive(false);
        if (callback != null)
            callback();
    }

    private void Awake()
    {
        // Awake must have run before any Show call, or m_Text and the buttons are still null.
        m_Text = CommonUI.CreateChild<Text>(transform, "Text");
        m_OKBtn = CommonUI.CreateChild<Button>(transform, "OK");
        m_YesBtn = CommonUI.CreateChild<Button>(transform, "Yes");
        m_NoBtn = CommonUI.CreateChild<Button>(transform, "No");
        m_YesText = CommonUI.CreateChild<Text>(m_YesBtn.transform, "Text");
        m_NoText = CommonUI.CreateChild<Text>(m_NoBtn.transform, "Text");
        m_OKBtn.onClick.AddListener(() => OnClick(m_OnOK));
        m_YesBtn.onClick.AddListener(() => OnClick(m_OnYes));
        m_NoBtn.onClick.AddListener(() => OnClick(m_OnNo));
    }
}

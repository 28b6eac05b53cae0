using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The box shown when the game must leave the session: a message and one button whose click hides
/// the box and runs the given callback.
/// </summary>
public class GameExitControl : MonoBehaviour
{
    public delegate void GameExitCB();

    private Text m_Text;
    private Button m_YesBtn;
    private GameExitCB m_OnYes;

    public void ShowYesBox(string text, GameExitCB onYes)
    {
        m_Text.text = text;
        m_OnYes = onYes;
        gameObject.SetActive(true);
    }

    private void OnClickYes()
    {
        gameObject.SetActive(false);
        if (m_OnYes != null)
            m_OnYes();
    }

    private void Awake()
    {
        m_Text = CommonUI.CreateChild<Text>(transform, "Text");
        m_YesBtn = CommonUI.CreateChild<Button>(transform, "Yes");
        m_YesBtn.onClick.AddListener(OnClickYes);
    }
}

/*
 * Fills a panel with a rules text and shows it; hiding deactivates the panel first, then runs the
 * stored close callback if one was set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel showing a system's rules text.
/// </summary>
public class SystemIntro : MonoBehaviour
{
    [SerializeField] private Text m_TxtContent;

    private Action m_CloseAction;

    public void ShowView(string content)
    {
        m_TxtContent.text = content;
        gameObject.SetActive(true);
    }

    public void SetCloseAction(Action closeAction)
    {
        m_CloseAction = closeAction;
    }

    // The panel's close button.
    public void HideView()
    {
        gameObject.SetActive(false);
        // The callback stays null until SetCloseAction is called, so a panel closed without one
        // only hides.
        if (m_CloseAction != null)
        {
            m_CloseAction();
        }
    }
}

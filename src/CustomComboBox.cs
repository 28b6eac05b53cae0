/*
 * Drop-down selector built from a fixed set of button RectTransforms and Texts. Assigning Data
 * labels and shows one button per string, hides the rest and then selects index 0. Selecting an
 * index notifies OnClickChannelAction, writes the string into m_CurText, hides that index's button
 * in the list and folds the box. Unfolding tweens the mask open to the button container's height,
 * and folding snaps it shut; the arrow is rotated to match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CustomComboBox : MonoBehaviour
{
    /// <summary>
    /// Shows the selected string. Its font drops to 14 for strings longer than 3 characters and is
    /// 18 otherwise.
    /// </summary>
    [SerializeField] public Text m_CurText;
    [SerializeField] private RectTransform m_BoxMask; //当前Box的Mask
    [SerializeField] private RectTransform m_BtnContainer; //所有Btn的根结点
    /// <summary>
    /// Parallel to m_Texts: button i shows m_Texts[i].
    /// </summary>
    [SerializeField] public List<RectTransform> m_SelectBtns;
    [SerializeField] private List<Text> m_Texts;
    [SerializeField] private RectTransform m_Arrow;
    /// <summary>
    /// Chooses the arrow angle when unfolded: -90 degrees if true, 90 if false.
    /// </summary>
    [SerializeField] private bool m_IsDown;

    private List<string> m_Data = null;
    private int m_CurIdx;

    public Action OnClickCurTextAction { get; set; }


    public Action<int> OnClickChannelAction {get;set;}
    public RectTransform GetSelectBtn(int idx)
    {
        // Returns null for indexes at or past the button count. A negative index is not checked
        // here.
        if(idx >= m_SelectBtns.Count)
        {
            return null;
        }
        return m_SelectBtns[idx];
    }

    private bool m_bIsUnfolded = false;

    /// <summary>
    /// The setter always runs UnfoldBox or FlodBox, even when the value is unchanged, so it can be
    /// used to force the visual state.
    /// </summary>
    public bool IsUnfloded
    {
        get
        {
            return m_bIsUnfolded;
        }
        set
        {
            m_bIsUnfolded = value;
            if (m_bIsUnfolded)
            {
                UnfoldBox();
            }
            else
            {
                FlodBox();
            }
        }
    }

    public int CurIdx
    {
        get { return m_CurIdx; }
        set
        {
            // Setting the index goes through OnClickBtn, so it also fires OnClickChannelAction and
            // folds the box.
            OnClickBtn(value);
        }
    }


    public List<string> Data
    {
        get { return m_Data; }
        set
        {
            m_Data = value;
            RefreshUI();
        }
    }

    private void RefreshUI()
    {
        // When there are more strings than buttons, no button is updated and only an error is
        // logged. Index 0 is still selected afterwards.
        if (Data.Count <= m_SelectBtns.Count)
        {
            for (int i = 0; i < m_SelectBtns.Count; i++)
            {
                if (i < Data.Count)
                {
                    m_SelectBtns[i].gameObject.SetActive(true);
                    // The colorful loudspeaker channel name uses a smaller font (16) than the
                    // other entries (18).
                    if (Data[i] == ChatLogic.GetChannelName(Protocols.EChatChannel.ColorfulLoudSpeaker))
                    {
                        m_Texts[i].fontSize = 16;
                    }
                    else
                    {
                        m_Texts[i].fontSize = 18;
                    }
                    m_Texts[i].text = Data[i];
                }
                else
                {
                    m_SelectBtns[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            GlobalFunc.LogError("Btns.count is less than data.count.");
        }

        OnClickBtn(0);
    }

    public void OnClickBtn(int idx)
    {
        // The callback runs before m_CurIdx and the labels change, so it sees the previous
        // selection through CurIdx.
        if (null != OnClickChannelAction)
            OnClickChannelAction(idx);
        m_CurIdx = idx;

        for (int i = 0; i < Data.Count && i < m_SelectBtns.Count; i++)
        {
            // The selected entry is hidden from the list and every other filled button is shown.
            // This can reactivate buttons, so it must follow RefreshUI.
            m_SelectBtns[i].gameObject.SetActive(i != idx);
        }

        if (Data[idx].Length > 3)
        {
            m_CurText.fontSize = 14;
        }
        else
        {
            m_CurText.fontSize = 18;
        }

        m_CurText.text = Data[idx];
        IsUnfloded = false;
    }

    public void OnClickCurBtn()
    {
        IsUnfloded = !IsUnfloded;
        if (null != OnClickCurTextAction)
            OnClickCurTextAction();
    }

    private void UnfoldBox()
    {
        // With fewer than two entries the mask is not opened, and only the arrow turns.
        if (Data != null && Data.Count > 1)
        {
            // The target height is the button container's height plus 12, animated linearly over
            // 0.2 seconds.
            TweenSize.Tween(m_BoxMask.gameObject, new Vector2(m_BoxMask.sizeDelta.x, m_BtnContainer.sizeDelta.y + 12f), EaseType.Linear, LoopType.None, 0.2f);
        }
        if (m_IsDown)
        {
            m_Arrow.localRotation = Quaternion.AngleAxis(-90, Vector3.forward);
        }
        else
        {
            m_Arrow.localRotation = Quaternion.AngleAxis(90, Vector3.forward);
        }
    }

    private void FlodBox()
    {
        // Any running open tween is stopped first, so it cannot reopen the mask after it is set to
        // 0.
        TweenSize.Deactive(m_BoxMask.gameObject);
        m_BoxMask.sizeDelta = new Vector2(m_BoxMask.sizeDelta.x, 0f);
        m_Arrow.localRotation = Quaternion.AngleAxis(0, Vector3.forward);
    }
}

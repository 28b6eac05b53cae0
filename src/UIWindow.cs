using System;
using System.Collections.Generic;
using Protocols;
using UnityEngine;

/// <summary>
/// Base of the windows that UIManager shows. UIManager drives the steps: on show PrepareToShow,
/// activation, OnDoEnable, ReadyToShow; on hide deactivation, OnDoDisable, AlreadyHide. The steps
/// are called by the manager, not from OnEnable/OnDisable, which subclasses declare for themselves.
/// </summary>
public class UIWindow : MonoBehaviour
{
    private Canvas m_UICanvas;
    private readonly Dictionary<ushort, Action<Protocol>> m_MsgProcessors = new Dictionary<ushort, Action<Protocol>>();

    public Canvas UICanvas
    {
        get
        {
            if (m_UICanvas == null)
                m_UICanvas = GetComponent<Canvas>();
            return m_UICanvas;
        }
    }

    public EWndID WndID { get; set; }

    // A window shown again while showing is prepared and readied again, but enabled only once.
    internal void DoShow(object uiData)
    {
        PrepareToShow(uiData);
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
            OnDoEnable();
        }
        ReadyToShow(uiData);
    }

    internal void DoHide()
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
            OnDoDisable();
            AlreadyHide();
        }
    }

    protected virtual void PrepareToShow(object uiData)
    {
    }

    protected virtual void ReadyToShow(object uiData)
    {
    }

    protected virtual void OnDoEnable()
    {
    }

    protected virtual void OnDoDisable()
    {
    }

    protected virtual void AlreadyHide()
    {
    }

    /// <summary>
    /// The handler receives every dispatched message with this id until DetachUIMsgProcessor.
    /// </summary>
    protected void AttachUIMsgProcessor(ushort id, Action<Protocol> handler)
    {
        m_MsgProcessors[id] = handler;
        NetMsgDispatcher.AttachUIMsgProcessor(id, handler);
    }

    protected void DetachUIMsgProcessor(ushort id)
    {
        Action<Protocol> handler;
        if (m_MsgProcessors.TryGetValue(id, out handler))
        {
            m_MsgProcessors.Remove(id);
            NetMsgDispatcher.DetachUIMsgProcessor(id, handler);
        }
    }
}

using Protocols;
using UnityEngine;

/// <summary>
/// Shown while a reply is awaited; the wait ends when a message with the awaited id is dispatched,
/// or on StopWaiting.
/// </summary>
public class NetWaitControl : MonoBehaviour
{
    private ushort m_ExpectedID;

    public void StartWaiting(ProtoID expected)
    {
        m_ExpectedID = (ushort)expected;
        gameObject.SetActive(true);
    }

    public void StopWaiting()
    {
        gameObject.SetActive(false);
    }

    private void OnDispatched(ushort id)
    {
        if (id == m_ExpectedID)
            StopWaiting();
    }

    private void Awake()
    {
        NetMsgDispatcher.OnDispatched += OnDispatched;
    }

    private void OnDestroy()
    {
        NetMsgDispatcher.OnDispatched -= OnDispatched;
    }
}

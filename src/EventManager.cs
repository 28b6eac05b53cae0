/// <summary>
/// Events between logic and UI by name, on three separate channels: L2U (logic to UI), U2U (UI to
/// UI) and P2U (platform to UI). A broadcast without a mode tolerates an event with no listener.
/// </summary>
public static class EventManager
{
    /// <summary>
    /// Each channel has its own Messenger, so the same event name on L2U, U2U and P2U reaches only
    /// that channel's listeners.
    /// </summary>
    private static readonly Messenger s_L2UMessenger = new Messenger();
    private static readonly Messenger s_U2UMessenger = new Messenger();
    private static readonly Messenger s_P2UMessenger = new Messenger();

    /// <summary>
    /// Each overload hands the handler to s_L2UMessenger unchanged, and the Remove overloads below
    /// mirror them one for one by callback arity.
    /// </summary>
    public static void AddL2UEventListener(string eventType, Callback handler)
    {
        s_L2UMessenger.AddListener(eventType, handler);
    }

    public static void AddL2UEventListener<T>(string eventType, Callback<T> handler)
    {
        s_L2UMessenger.AddListener(eventType, handler);
    }

    public static void AddL2UEventListener<T1, T2>(string eventType, Callback<T1, T2> handler)
    {
        s_L2UMessenger.AddListener(eventType, handler);
    }

    public static void AddL2UEventListener<T1, T2, T3>(string eventType, Callback<T1, T2, T3> handler)
    {
        s_L2UMessenger.AddListener(eventType, handler);
    }

    /// <summary>
    /// Removal passes the same event name and handler to the same channel's Messenger, so a
    /// listener added on L2U is removed through an L2U overload of the same arity.
    /// </summary>
    public static void RemoveL2UEventListener(string eventType, Callback handler)
    {
        s_L2UMessenger.RemoveListener(eventType, handler);
    }

    public static void RemoveL2UEventListener<T>(string eventType, Callback<T> handler)
    {
        s_L2UMessenger.RemoveListener(eventType, handler);
    }

    public static void RemoveL2UEventListener<T1, T2>(string eventType, Callback<T1, T2> handler)
    {
        s_L2UMessenger.RemoveListener(eventType, handler);
    }

    public static void RemoveL2UEventListener<T1, T2, T3>(string eventType, Callback<T1, T2, T3> handler)
    {
        s_L2UMessenger.RemoveListener(eventType, handler);
    }

    /// <summary>
    /// The U2U channel takes listeners with no argument or one argument only.
    /// </summary>
    public static void AddU2UEventListener(string eventType, Callback handler)
    {
        s_U2UMessenger.AddListener(eventType, handler);
    }

    public static void AddU2UEventListener<T>(string eventType, Callback<T> handler)
    {
        s_U2UMessenger.AddListener(eventType, handler);
    }

    public static void RemoveU2UEventListener(string eventType, Callback handler)
    {
        s_U2UMessenger.RemoveListener(eventType, handler);
    }

    public static void RemoveU2UEventListener<T>(string eventType, Callback<T> handler)
    {
        s_U2UMessenger.RemoveListener(eventType, handler);
    }

    /// <summary>
    /// The mode defaults to DONT_REQUIRE_LISTENER; a caller may pass another MessengerMode, which
    /// is handed to Messenger as it is.
    /// </summary>
    public static void BroadcastL2UEvent(string eventType, MessengerMode mode = MessengerMode.DONT_REQUIRE_LISTENER)
    {
        s_L2UMessenger.Broadcast(eventType, mode);
    }

    public static void BroadcastL2UEvent<T>(string eventType, T arg1, MessengerMode mode = MessengerMode.DONT_REQUIRE_LISTENER)
    {
        s_L2UMessenger.Broadcast(eventType, arg1, mode);
    }

    /// <summary>
    /// This overload has no mode parameter, so three-argument L2U events are always sent with
    /// DONT_REQUIRE_LISTENER.
    /// </summary>
    public static void BroadcastL2UEvent<T1, T2, T3>(string eventType, T1 arg1, T2 arg2, T3 arg3)
    {
        s_L2UMessenger.Broadcast(eventType, arg1, arg2, arg3, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    /// <summary>
    /// This broadcast has no payload and no mode, so it always tolerates an absent listener.
    /// </summary>
    public static void BroadcastU2UEvent(string eventType)
    {
        s_U2UMessenger.Broadcast(eventType, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    /// <summary>
    /// The one-argument U2U broadcast keeps the optional mode, like its L2U counterpart.
    /// </summary>
    public static void BroadcastU2UEvent<T>(string eventType, T arg1, MessengerMode mode = MessengerMode.DONT_REQUIRE_LISTENER)
    {
        s_U2UMessenger.Broadcast(eventType, arg1, mode);
    }

    /// <summary>
    /// Sends a payload-free event on the platform channel, always with DONT_REQUIRE_LISTENER.
    /// </summary>
    public static void BroadcastP2UEvent(string eventType)
    {
        s_P2UMessenger.Broadcast(eventType, MessengerMode.DONT_REQUIRE_LISTENER);
    }
}

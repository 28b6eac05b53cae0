/*
 * Holds one process-wide heartbeat timeout in milliseconds. It stays 0 until InitDisconnectTime
 * stores the value, and each later call overwrites it.
 */
namespace Module.ClientHeartBeat.Client
{
    /// <summary>
    /// Keeps the heartbeat timeout that the server's settings give, in milliseconds.
    /// </summary>
    public class AutomaticDisconnectionObj
    {
        private static AutomaticDisconnectionObj s_Instance = null;
        public static AutomaticDisconnectionObj Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new AutomaticDisconnectionObj();
                }
                return s_Instance;
            }
        }

        public int DisconnectTime { get; private set; }

        public void InitDisconnectTime(int disconnectTime)
        {
            DisconnectTime = disconnectTime;
        }
    }
}

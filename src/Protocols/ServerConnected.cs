namespace Protocols
{
    /// <summary>
    /// Local body that ClientNet queues with CMD_SERVER_CONNECTED (and, false, with
    /// CMD_SERVER_DISCONNECTED); it never goes over the wire.
    /// </summary>
    public class ServerConnected : ProtoBody
    {
        public bool success;
    }
}

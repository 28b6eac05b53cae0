using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Heartbeat that ClientHeartManager sends once per interval; it has no fields.
    /// </summary>
    [ProtoContract]
    public class GateClientHeartNtf : ProtoBody
    {
    }
}

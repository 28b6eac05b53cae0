using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The reset was made; the new state follows.
    /// </summary>
    [ProtoContract]
    public class PlayerActivitySecretZoneResetRsp : ProtoBody
    {
    }
}

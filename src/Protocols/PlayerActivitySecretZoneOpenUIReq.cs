using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Sent when the secret zone opens; answered by its state.
    /// </summary>
    [ProtoContract]
    public class PlayerActivitySecretZoneOpenUIReq : ProtoBody
    {
        [ProtoMember(1)]
        public int activityId;
    }
}

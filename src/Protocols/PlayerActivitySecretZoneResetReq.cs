/*
 * Asks to reset the secret zone of one activity.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class PlayerActivitySecretZoneResetReq : ProtoBody
    {
        [ProtoMember(1)]
        public int activityId;
    }
}

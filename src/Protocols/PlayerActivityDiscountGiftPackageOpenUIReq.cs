/*
 * Asks for discount gift package state when its UI opens.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class PlayerActivityDiscountGiftPackageOpenUIReq : ProtoBody
    {
        [ProtoMember(1)]
        public int activityId;
    }
}

/*
 * Requests the wish list of the role with the given ID.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class GetWishListReq : ProtoBody
    {
        [ProtoMember(1)]
        public ulong roleID;
    }
}

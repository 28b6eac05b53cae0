/*
 * Requests the item list, passing one col value.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class ItemListReq : ProtoBody
    {
        [ProtoMember(1)]
        public int col;
    }
}

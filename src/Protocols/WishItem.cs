/*
 * Wish entry message with no fields; it decodes to an empty object.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class WishItem
    {
    }
}

/*
 * Tells the server the client closed the Indiana UI; the body has no fields.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class IndianaClientCloseUI : ProtoBody
    {
    }
}

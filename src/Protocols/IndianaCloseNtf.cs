/*
 * Notifies the client that Indiana closed, with an empty body.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class IndianaCloseNtf : ProtoBody
    {
    }
}

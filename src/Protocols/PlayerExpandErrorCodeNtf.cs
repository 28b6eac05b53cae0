/*
 * Pushes extra error codes to the client as string keys mapped to string values.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class PlayerExpandErrorCodeNtf : ProtoBody
    {
        [ProtoMember(1)]
        public Dictionary<string, string> dic_ErrorCode = new Dictionary<string, string>();
    }
}

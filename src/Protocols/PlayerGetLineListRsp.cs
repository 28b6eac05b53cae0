/*
 * Returns the available game lines, each with an ID and a name.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class PlayerGetLineListRsp : ProtoBody
    {
        [ProtoMember(1)]
        public List<GameLineInfo> lines = new List<GameLineInfo>();
    }
}

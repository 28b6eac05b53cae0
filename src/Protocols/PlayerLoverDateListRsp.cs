using System.Collections.Generic;
using ProtoBuf;
using Protocols.Error;

namespace Protocols
{
    /// <summary>
    /// Date candidates: the count the server has (total) and those sent (lovers).
    /// </summary>
    [ProtoContract]
    public class PlayerLoverDateListRsp : ProtoBody
    {
        [ProtoMember(1)]
        public ErrorID code;
        [ProtoMember(2)]
        public int total;
        [ProtoMember(3)]
        public List<LoverInfo> lovers = new List<LoverInfo>();
    }
}

using System.Collections.Generic;
using ProtoBuf;
using Protocols.Error;

namespace Protocols
{
    /// <summary>
    /// Answer to PlayerChangeAttrReq, carrying the request back; dictErrors gives the result of
    /// each key that the server judged.
    /// </summary>
    [ProtoContract]
    public class PlayerChangeAttrRsp : ProtoBody
    {
        [ProtoMember(1)]
        public PlayerChangeAttrReq req;
        [ProtoMember(2)]
        public Dictionary<string, ErrorID> dictErrors = new Dictionary<string, ErrorID>();
    }
}

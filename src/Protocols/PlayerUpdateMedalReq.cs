using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Wears the owned medal of that id; the server answers PlayerUpdateMedalRsp.
    /// </summary>
    [ProtoContract]
    public class PlayerUpdateMedalReq : ProtoBody
    {
        [ProtoMember(1)]
        public int medal_id;
    }
}

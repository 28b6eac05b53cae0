using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Halo making by ProduceItemConf.Id.
    /// </summary>
    [ProtoContract]
    public class ProduceHalosReq : ProtoBody
    {
        [ProtoMember(1)]
        public int id;
    }
}

using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Answer to ProduceHalosReq; the made halo comes with the bag update.
    /// </summary>
    [ProtoContract]
    public class ProduceHalosRsp : ProtoBody
    {
    }
}

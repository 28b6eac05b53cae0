using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The result of a stage challenge.
    /// </summary>
    [ProtoContract]
    public class DanceGroupWarStartChallengeRsp : ProtoBody
    {
    }
}

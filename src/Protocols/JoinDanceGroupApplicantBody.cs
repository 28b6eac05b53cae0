using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// One player asking to join the dance group.
    /// </summary>
    [ProtoContract]
    public class JoinDanceGroupApplicantBody
    {
        [ProtoMember(1)]
        public string name;
    }
}

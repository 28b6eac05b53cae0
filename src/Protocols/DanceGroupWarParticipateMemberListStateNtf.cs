using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The guild battle's member list.
    /// </summary>
    [ProtoContract]
    public class DanceGroupWarParticipateMemberListStateNtf : ProtoBody
    {
    }
}

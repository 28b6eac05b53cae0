using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The guild battle's phase, and whether the player's guild enrolled.
    /// </summary>
    [ProtoContract]
    public class DanceGroupWarPhaseNtf : ProtoBody
    {
        [ProtoMember(1)]
        public DanceGroupWarPhase phase;
        [ProtoMember(2)]
        public bool isEnroll;
    }
}

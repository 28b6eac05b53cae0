using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The player's new stamina.
    /// </summary>
    [ProtoContract]
    public class DramaThewNtf : ProtoBody
    {
        [ProtoMember(1)]
        public int thew;
    }
}

using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// A server announcement for the banner: its kind (Normal scrolls, Emergency shows for a time) and text.
    /// </summary>
    [ProtoContract]
    public class AnnounceNtf : ProtoBody
    {
        [ProtoMember(1)]
        public EAnnounceType type;
        [ProtoMember(2)]
        public string text;
    }
}

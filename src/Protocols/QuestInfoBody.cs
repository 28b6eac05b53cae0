using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// A quest of the player, by its template; Status is a QuestStatus.
    /// </summary>
    [ProtoContract]
    public class QuestInfoBody
    {
        [ProtoMember(1)]
        public int TemplateId;
        [ProtoMember(2)]
        public int Status;
    }
}

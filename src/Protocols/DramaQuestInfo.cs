/*
 * Describes one drama quest by ID, with its catalog and current flag values.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class DramaQuestInfo
    {
        [ProtoMember(1)]
        public int questId;
        [ProtoMember(2)]
        public EDramaQuestCatalog catalog;
        [ProtoMember(3)]
        public EQuestFlag flag;
    }
}

/*
 * Dialogue config row holding a stage id, an NPC id, the dialogue text and an animation name under
 * each Id, all readonly.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class DramaDialoguesConf
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly int StageId;
        [ProtoMember(3)]
        public readonly int NPCID;
        [ProtoMember(4)]
        public readonly string NpcDialogue;
        [ProtoMember(5)]
        public readonly string AnimationName;
    }
}

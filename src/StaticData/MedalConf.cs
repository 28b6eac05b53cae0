/*
 * Medal config row for each Id: a type, an icon and a separate icon path, a description and a
 * name, all readonly and read from tags 1 to 6.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class MedalConf
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly int Type;
        [ProtoMember(3)]
        public readonly string Icon;
        [ProtoMember(4)]
        public readonly string IconPath;
        [ProtoMember(5)]
        public readonly string Desc;
        [ProtoMember(6)]
        public readonly string Name;
    }
}

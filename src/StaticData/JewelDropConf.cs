/*
 * Read-only protobuf record tying an item id to a name, a numeric type with its type name, a stage
 * id and a mall item id.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class JewelDropConf
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
		public readonly int ItemId;
		[ProtoMember(3)]
		public readonly string Name;
		[ProtoMember(4)]
		public readonly int Type;
		[ProtoMember(5)]
		public readonly string TypeName;
		[ProtoMember(6)]
		public readonly int StageId;
		[ProtoMember(7)]
		public readonly int MallItemId;
    }
}

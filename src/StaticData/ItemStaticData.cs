using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class ItemStaticData
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly int Type;
        [ProtoMember(3)]
        public readonly string ModuleName;
        [ProtoMember(4)]
        public readonly string EffectInfo;
        [ProtoMember(5)]
        public readonly string Name;

        // An equip is worn in a body slot.
        public bool IsEquip()
        {
            return Type != (int)EItemType.None;
        }
    }
}

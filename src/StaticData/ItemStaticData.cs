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

        // A prop has no body slot.
        public bool IsProps()
        {
            return Type == (int)EItemType.None;
        }

        public bool IsCloth()
        {
            return GlobalFunc.IsClothPart((EItemType)Type);
        }

        public bool IsAccessory()
        {
            return GlobalFunc.IsAccessoryPart((EItemType)Type);
        }

        public bool IsJewelry()
        {
            return GlobalFunc.IsJewelryPart((EItemType)Type);
        }

        // An equip is worn in a body slot.
        public bool IsEquip()
        {
            return !IsProps();
        }
    }
}

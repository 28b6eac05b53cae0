/*
 * Item config row whose int Type, cast to EItemType, sets its category: None marks a prop and any
 * other value an equip. The cloth, accessory and jewelry checks are left to GlobalFunc.
 */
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
        [ProtoMember(6)]
        public readonly string Desc;
        [ProtoMember(7)]
        public readonly string Tips;
        /// <summary>
        /// Tags jump from 7 to 11, so data sent under tags 8 to 10 has no field here and is
        /// skipped.
        /// </summary>
        [ProtoMember(11)]
        public readonly int BuffId1;
        [ProtoMember(12)]
        public readonly int BuffId2;
        [ProtoMember(13)]
        public readonly int BuffId3;
        [ProtoMember(14)]
        public readonly int BuffId4;
        [ProtoMember(15)]
        public readonly int BuffId5;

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

        // Worn in a body slot.
        public bool IsEquip()
        {
            // The exact complement of IsProps, so every item is either a prop or an equip.
            return !IsProps();
        }
    }
}

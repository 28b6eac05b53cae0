/*
 * Holds a normal item and maps the common item properties onto its protobuf fields. Its catalog
 * keeps the zero default, Normal.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class GameNormalItem : GameItemBase, ICommonGameItem
    {
        [ProtoMember(1)]
        public int itemId;
        [ProtoMember(2)]
        public short quantity;
        [ProtoMember(3)]
        public int duration;

        public int ItemId { get { return itemId; } set { itemId = value; } }
        /// <summary>
        /// The setter narrows the value to short, so counts must stay within -32768 to 32767.
        /// </summary>
        public int ItemCount { get { return quantity; } set { quantity = (short)value; } }
        public int ItemDuration { get { return duration; } set { duration = value; } }
    }
}

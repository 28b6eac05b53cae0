/*
 * Holds a resource amount as an item: the resource type doubles as the item ID, and the duration
 * is always zero.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class GameResourceItem : GameItemBase, ICommonGameItem
    {
        [ProtoMember(1)]
        public GameResourceTypes type;
        [ProtoMember(2)]
        public int amount;

        public GameResourceItem()
        {
            // Set here because Resource is not the zero default that a new item gets.
            catalog = EItemCatalogues.Resource;
        }

        public int ItemId { get { return (int)type; } set { type = (GameResourceTypes)value; } }
        public int ItemCount { get { return amount; } set { amount = value; } }
        public int ItemDuration { get { return 0; } set { } }
    }
}

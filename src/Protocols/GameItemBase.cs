/*
 * Roots the item hierarchy; on the wire, tags 100 and 101 pick the concrete subclass.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    [ProtoInclude(100, typeof(GameNormalItem))]
    [ProtoInclude(101, typeof(GameResourceItem))]
    public abstract class GameItemBase
    {
        [ProtoMember(1)]
        public EItemCatalogues catalog;
    }
}

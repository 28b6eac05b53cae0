/*
 * Config row holding only an Id, read under tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class ItemAutoDownloadStaticData
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}

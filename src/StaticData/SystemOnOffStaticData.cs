/*
 * Read-only protobuf record holding one integer OnOff value per id.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class SystemOnOffStaticData
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly int OnOff;
    }

}

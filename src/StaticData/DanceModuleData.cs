/*
 * Dance module config row with only an Id field, under tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class DanceModuleData
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}

using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class DramaDialoguesConf
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}

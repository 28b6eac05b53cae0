/*
 * Quest config row whose only field is the Id, under tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class LoverDateQuestConf
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}

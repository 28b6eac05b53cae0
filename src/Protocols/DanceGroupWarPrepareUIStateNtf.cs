using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The guild battle's prepare view.
    /// </summary>
    [ProtoContract]
    public class DanceGroupWarPrepareUIStateNtf : ProtoBody
    {
    }
}

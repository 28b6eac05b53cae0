using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The result of a guild battle member setting.
    /// </summary>
    [ProtoContract]
    public class DanceGroupWarSettingRsp : ProtoBody
    {
    }
}

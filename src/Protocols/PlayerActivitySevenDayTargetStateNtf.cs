using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The seven-day target's state after a claim; the claim rows wait for it.
    /// </summary>
    [ProtoContract]
    public class PlayerActivitySevenDayTargetStateNtf : ProtoBody
    {
    }
}

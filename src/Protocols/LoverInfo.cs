using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// A date candidate, or the player's date lover: the role's id and name.
    /// </summary>
    [ProtoContract]
    public class LoverInfo
    {
        [ProtoMember(1)]
        public ulong roleId;
        [ProtoMember(2)]
        public string name;
    }
}

namespace Protocols
{
    /// <summary>
    /// IDs that the client queues itself, above every ProtoID. Each has a Name and compares with
    /// Protocol.GetID() through its ushort value.
    /// </summary>
    public class ProtoIDReserve
    {
        public static readonly ProtoIDReserve CMD_SERVER_CONNECTED = new ProtoIDReserve("CMD_SERVER_CONNECTED", 65001);
        public static readonly ProtoIDReserve CMD_SERVER_DISCONNECTED = new ProtoIDReserve("CMD_SERVER_DISCONNECTED", 65002);

        public readonly string Name;
        public readonly ushort ID;

        ProtoIDReserve(string name, ushort id)
        {
            Name = name;
            ID = id;
        }

        public static implicit operator ushort(ProtoIDReserve reserve)
        {
            return reserve.ID;
        }
    }
}

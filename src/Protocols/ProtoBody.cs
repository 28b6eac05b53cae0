namespace Protocols
{
    /// <summary>
    /// Base of every message body. Bodies are serialized by their concrete type (ProtoTable), so
    /// this class is no protobuf contract and needs no ProtoInclude.
    /// </summary>
    public class ProtoBody
    {
    }
}

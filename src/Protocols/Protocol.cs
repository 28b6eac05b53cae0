namespace Protocols
{
    /// <summary>
    /// A received message: its ID (a ProtoID, or a ProtoIDReserve for the local connect results) and body.
    /// </summary>
    public class Protocol
    {
        ushort m_ID;
        ProtoBody m_Body;

        public Protocol(ushort id, ProtoBody body)
        {
            m_ID = id;
            m_Body = body;
        }

        public ushort GetID()
        {
            return m_ID;
        }

        public ProtoBody GetBody()
        {
            return m_Body;
        }
    }
}

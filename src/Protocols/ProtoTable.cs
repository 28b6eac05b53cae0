using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The one map of ProtoID to body type, and the frame that both the client and the stand-in
    /// server use: 4-byte little-endian body length, 2-byte little-endian ProtoID, protobuf-net body.
    /// </summary>
    public static class ProtoTable
    {
        static readonly Dictionary<ProtoID, Type> s_Types = new Dictionary<ProtoID, Type>
        {
            { ProtoID.CMD_GATE_CLIENT_HEART_NTF, typeof(GateClientHeartNtf) },
            { ProtoID.CMD_LOGIN_USERLOGIN_REQ, typeof(UserLoginReq) },
            { ProtoID.CMD_LOGIN_USERLOGIN_RSP, typeof(UserLoginRsp) },
            { ProtoID.CMD_SYNTHRSIZE_JEWEL_REQ, typeof(SynthesizeJewelReq) },
            { ProtoID.CMD_SYNTHRSIZE_JEWEL_RSP, typeof(SynthesizeJewelRsp) },
            { ProtoID.CMD_PRODUCE_HALOS_REQ, typeof(ProduceHalosReq) },
            { ProtoID.CMD_PRODUCE_HALOS_RSP, typeof(ProduceHalosRsp) },
            { ProtoID.CMD_ITEM_UPDATE_NTF, typeof(ItemUpdateNtf) },
        };
        static readonly Dictionary<Type, ProtoID> s_IDs = new Dictionary<Type, ProtoID>();

        static ProtoTable()
        {
            foreach (KeyValuePair<ProtoID, Type> pair in s_Types)
            {
                s_IDs.Add(pair.Value, pair.Key);
            }
        }

        /// <summary>
        /// Writes the whole frame with one Write, so frames from one sender never interleave.
        /// </summary>
        public static void WriteFrame(Stream stream, ProtoBody body)
        {
            MemoryStream frame = new MemoryStream();
            frame.SetLength(6);
            frame.Position = 6;
            Serializer.NonGeneric.Serialize(frame, body);
            byte[] bytes = frame.GetBuffer();
            BinaryPrimitives.WriteInt32LittleEndian(bytes, (int)frame.Length - 6);
            BinaryPrimitives.WriteUInt16LittleEndian(bytes.AsSpan(4), (ushort)s_IDs[body.GetType()]);
            stream.Write(bytes, 0, (int)frame.Length);
        }

        /// <summary>
        /// Blocks for one frame; the body is null when the ID has no body type. Throws
        /// EndOfStreamException when the stream ends.
        /// </summary>
        public static Protocol ReadFrame(Stream stream)
        {
            byte[] head = new byte[6];
            stream.ReadExactly(head);
            byte[] body = new byte[BinaryPrimitives.ReadInt32LittleEndian(head)];
            stream.ReadExactly(body);
            ushort id = BinaryPrimitives.ReadUInt16LittleEndian(head.AsSpan(4));
            Type type;
            if (!s_Types.TryGetValue((ProtoID)id, out type))
                return new Protocol(id, null);
            return new Protocol(id, (ProtoBody)Serializer.NonGeneric.Deserialize(type, new MemoryStream(body)));
        }
    }
}

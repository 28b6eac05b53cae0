using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ProtoBuf.Meta;
using StaticData;
using StaticData.DynamicType;

namespace Module.Serialize
{
    /// <summary>
    /// Reads static-data tables sent by the server, in the form of the static-data files
    /// (GlobalFunc.LoadStaticBytes); the row types must be in DynamicTypeMap, others are skipped.
    /// </summary>
    public class ProtoDataLoader
    {
        public static Dictionary<string, Dictionary<int, object>> Deserialize(byte[] data)
        {
            Dictionary<string, Dictionary<int, object>> tables = new Dictionary<string, Dictionary<int, object>>();
            ReadTables(new MemoryStream(data), DynamicTypeMap.Instance.GetType, (typeName, type, rows) =>
            {
                StaticDataStorage storage = new StaticDataStorage(type);
                Dictionary<int, object> table = new Dictionary<int, object>();
                foreach (object row in rows)
                {
                    table[storage.GetId(row)] = row;
                }
                tables[typeName] = table;
            });
            return tables;
        }

        /// <summary>
        /// Hands each table of the stream whose row type typeOf knows to onTable; others are skipped.
        /// </summary>
        public static void ReadTables(Stream stream, Func<string, Type> typeOf, Action<string, Type, IList> onTable)
        {
            using (BinaryReader reader = new BinaryReader(stream, GlobalDefine.DefaultEncoding))
            {
                while (stream.Position < stream.Length)
                {
                    string typeName = reader.ReadString();
                    reader.Read7BitEncodedInt();
                    int length = reader.Read7BitEncodedInt();
                    Type type = typeOf(typeName);
                    if (type == null)
                    {
                        stream.Seek(length, SeekOrigin.Current);
                        continue;
                    }
                    onTable(typeName, type, (IList)RuntimeTypeModel.Default.Deserialize(typeof(List<>).MakeGenericType(type), stream, null, null, length));
                }
            }
        }
    }
}

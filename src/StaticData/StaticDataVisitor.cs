/*
 * Keeps one StaticDataStorage per row type in a lazily created singleton. SetTable builds a fresh
 * storage from a list and swaps it in whole. UpdateExpandData merges server-sent rows into the
 * existing storages and creates them on demand. GetDataById and GetDataEnumerator read by
 * typeof(T). Init only sets the optional log callback, which SetTable uses to report row counts.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace StaticData
{
    /// <summary>
    /// Keeps the loaded static-data rows by type and id.
    /// </summary>
    public class StaticDataVisitor
    {
        private static StaticDataVisitor s_Instance = null;
        public static StaticDataVisitor Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new StaticDataVisitor();
                }
                return s_Instance;
            }
        }

        private readonly Dictionary<Type, StaticDataStorage> m_StorageDic = new Dictionary<Type, StaticDataStorage>();
        private WriteLogDelegate m_WriteLog = null;

        public void Init(WriteLogDelegate writeLog)
        {
            m_WriteLog = writeLog;
        }

        /// <summary>
        /// Replaces the table of rowType with the given rows.
        /// </summary>
        public void SetTable(Type rowType, IList rows)
        {
            // The new storage is filled before it replaces the old one, so no rows of the previous
            // table remain. If two rows share an id, the later one is kept.
            StaticDataStorage storage = new StaticDataStorage(rowType);
            foreach (object row in rows)
            {
                storage.SetRow(storage.GetId(row), row);
            }
            m_StorageDic[rowType] = storage;
            if (m_WriteLog != null)
            {
                m_WriteLog("{0}: {1} rows", rowType.Name, rows.Count);
            }
        }

        public T GetDataById<T>(int id) where T : class
        {
            StaticDataStorage storage;
            if (m_StorageDic.TryGetValue(typeof(T), out storage))
            {
                // A missing table, an unknown id and a row that isn't a T all give null.
                return storage.GetRow(id) as T;
            }
            return null;
        }

        public IEnumerable<T> GetDataEnumerator<T>()
        {
            StaticDataStorage storage;
            if (m_StorageDic.TryGetValue(typeof(T), out storage))
            {
                foreach (object row in storage.Rows)
                {
                    // If there is no table for T, the result is an empty sequence. The cast throws
                    // if a row stored under typeof(T) is not a T.
                    yield return (T)row;
                }
            }
        }

        /// <summary>
        /// Adds or replaces rows sent by the server (table name, then rows by id); returns the
        /// number of rows set.
        /// </summary>
        public int UpdateExpandData(Dictionary<string, Dictionary<int, object>> data)
        {
            int count = 0;
            foreach (KeyValuePair<string, Dictionary<int, object>> table in data)
            {
                foreach (KeyValuePair<int, object> row in table.Value)
                {
                    // Rows are filed by their runtime type, not by table.Key, and under the
                    // server's id rather than their ProtoMember(1) field. So a row can sit under
                    // an id that differs from its own Id field.
                    Type rowType = row.Value.GetType();
                    StaticDataStorage storage;
                    if (!m_StorageDic.TryGetValue(rowType, out storage))
                    {
                        storage = new StaticDataStorage(rowType);
                        m_StorageDic.Add(rowType, storage);
                    }
                    storage.SetRow(row.Key, row.Value);
                    ++count;
                }
            }
            return count;
        }
    }
}

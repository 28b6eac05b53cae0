/*
 * Keeps one static-data table in memory. The constructor finds the row type's public field tagged
 * ProtoMember(1) by reflection, GetId reads that field from a row, and SetRow and GetRow store and
 * look up rows in a dictionary by id.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ProtoBuf;

namespace StaticData
{
    /// <summary>
    /// Rows of one static-data type by id; the id is the int field at ProtoMember(1) of the row type.
    /// </summary>
    public class StaticDataStorage
    {
        private readonly Dictionary<int, object> m_RowDic = new Dictionary<int, object>();
        private readonly FieldInfo m_IdField;

        public StaticDataStorage(Type rowType)
        {
            // GetFields sees only public fields. If several fields carry tag 1, the last one found
            // wins. If none does, m_IdField stays null and GetId throws NullReferenceException.
            foreach (FieldInfo field in rowType.GetFields())
            {
                ProtoMemberAttribute attr = field.GetCustomAttribute<ProtoMemberAttribute>();
                if (attr != null && attr.Tag == 1)
                {
                    m_IdField = field;
                }
            }
        }

        public IEnumerable<object> Rows
        {
            get { return m_RowDic.Values; }
        }

        public int GetId(object row)
        {
            return Convert.ToInt32(m_IdField.GetValue(row));
        }

        public void SetRow(int id, object row)
        {
            m_RowDic[id] = row;
        }

        public object GetRow(int id)
        {
            object row;
            // An unknown id leaves row null, so GetRow returns null rather than throwing.
            m_RowDic.TryGetValue(id, out row);
            return row;
        }
    }
}

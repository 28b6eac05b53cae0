/*
 * Maps type names to Types for static-data loading. It is a lazily built singleton. AddType
 * registers a type under its short name, and GetType looks one up.
 */
using System;
using System.Collections.Generic;

namespace StaticData.DynamicType
{
    /// <summary>
    /// Row types that the server named for expanded static data, by name, for ProtoDataLoader.
    /// </summary>
    public class DynamicTypeMap
    {
        private static DynamicTypeMap s_Instance = null;
        public static DynamicTypeMap Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new DynamicTypeMap();
                }
                return s_Instance;
            }
        }

        private readonly Dictionary<string, Type> m_Types = new Dictionary<string, Type>();

        public void AddType(Type type)
        {
            // Keyed by the short name, so two types with the same name in different namespaces
            // collide, and the later one wins.
            m_Types[type.Name] = type;
        }

        public Type GetType(string name)
        {
            Type type;
            m_Types.TryGetValue(name, out type);
            // Returns null for a name that was never added.
            return type;
        }
    }
}

// Stands in for the Unity engine: SystemInfo.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
        public static string deviceModel { get { return "PC"; } }
        public static string deviceUniqueIdentifier { get { return System.Environment.MachineName; } }
        /// <summary>
        /// Fixed in this stub; Unity reports the machine's memory.
        /// </summary>
        public static int systemMemorySize { get { return 8192; } }
    }
}

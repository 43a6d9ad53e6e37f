using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace IDS
{
    /// <summary>
    /// Deep copies through binary serialization, as TimeData.Clone does.
    /// </summary>
    public static class Copy
    {
        public static object DeepCopy(object obj)
        {
            MemoryStream ms = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(ms, obj);
            ms.Position = 0;
            return formatter.Deserialize(ms);
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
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

    public static class EnumUtils
    {
        /// <summary>
        /// The text of the value's Description attribute, or its name when it has none.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            object[] attrs = field == null ? new object[0] : field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attrs.Length > 0 ? ((DescriptionAttribute)attrs[0]).Description : value.ToString();
        }
    }

    public static class IDSConvert
    {
        /// <summary>
        /// True when the type can hold null.
        /// </summary>
        public static bool IsNullable(Type type)
        {
            return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
        }

        /// <summary>
        /// Reads text as a value of the type; an enum is read by name or description. Text that
        /// does not read as the type throws FormatException.
        /// </summary>
        public static object ChangeType(string text, Type type)
        {
            if (text == null)
                return null;
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            if (t.IsEnum)
            {
                foreach (Enum e in Enum.GetValues(t))
                    if (e.ToString() == text || e.GetDescription() == text)
                        return e;
                throw new FormatException(text + " is not a " + t.Name);
            }
            try
            {
                return Convert.ChangeType(text, t);
            }
            catch (Exception e) when (e is InvalidCastException || e is OverflowException)
            {
                throw new FormatException(e.Message, e);
            }
        }
    }

    public static class ObjectConversions
    {
        /// <summary>
        /// The value as a double when it is a number or a string holding one, else null.
        /// </summary>
        public static double? GetDoubleVal(object val)
        {
            if (val is string s)
                return double.TryParse(s, out double d) ? d : (double?)null;
            TypeCode code = val == null ? TypeCode.Empty : Type.GetTypeCode(val.GetType());
            return code >= TypeCode.SByte && code <= TypeCode.Decimal ? Convert.ToDouble(val) : (double?)null;
        }
    }

    /// <summary>
    /// Reads and writes a public field or property of an object by its name.
    /// </summary>
    public static class Eval
    {
        public static object GetVal(object obj, string name)
        {
            FieldInfo field = obj.GetType().GetField(name);
            return field != null ? field.GetValue(obj) : obj.GetType().GetProperty(name).GetValue(obj, null);
        }

        public static void SetVal(object obj, string name, object val)
        {
            FieldInfo field = obj.GetType().GetField(name);
            if (field != null)
                field.SetValue(obj, val);
            else
                obj.GetType().GetProperty(name).SetValue(obj, val, null);
        }

        public static Type GetType(Type type, string name)
        {
            FieldInfo field = type.GetField(name);
            return field != null ? field.FieldType : type.GetProperty(name).PropertyType;
        }
    }

    public static class StreamUtils
    {
        /// <summary>
        /// Counts the lines left in the reader, then rewinds it to the start of the stream.
        /// </summary>
        public static int CountLines(StreamReader sr)
        {
            int n = 0;
            while (sr.ReadLine() != null)
                n++;
            sr.BaseStream.Seek(0, SeekOrigin.Begin);
            sr.DiscardBufferedData();
            return n;
        }
    }

    public static class ListFuncs<T>
    {
        /// <summary>
        /// A new list holding each item once, in the order of first appearance.
        /// </summary>
        public static List<T> RemoveDups(List<T> list)
        {
            List<T> result = new List<T>();
            foreach (T item in list)
                if (!result.Contains(item))
                    result.Add(item);
            return result;
        }
    }

    public static class Excel
    {
        /// <summary>
        /// The letters of a 1-based column number: 1 is A, 27 is AA.
        /// </summary>
        public static string GetLastColumnName(int column)
        {
            string name = "";
            for (; column > 0; column = (column - 1) / 26)
                name = (char)('A' + (column - 1) % 26) + name;
            return name;
        }
    }

    public static class InternetCS
    {
        /// <summary>
        /// True when one of this machine's IPv4 addresses lies in the subnet given as
        /// "address/prefix length" by the IDS_Subnet setting of the program's configuration file.
        /// </summary>
        public static bool IsOnIDS_Subnet()
        {
            string subnet = ConfigurationManager.AppSettings["IDS_Subnet"];
            if (string.IsNullOrEmpty(subnet))
                return false;
            string[] parts = subnet.Split('/');
            int bits = int.Parse(parts[1]);
            uint mask = bits == 0 ? 0 : uint.MaxValue << (32 - bits);
            uint net = ToUInt(IPAddress.Parse(parts[0])) & mask;
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                foreach (UnicastIPAddressInformation addr in nic.GetIPProperties().UnicastAddresses)
                    if (addr.Address.AddressFamily == AddressFamily.InterNetwork && (ToUInt(addr.Address) & mask) == net)
                        return true;
            return false;
        }

        private static uint ToUInt(IPAddress address)
        {
            byte[] b = address.GetAddressBytes();
            return (uint)(b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]);
        }
    }
}

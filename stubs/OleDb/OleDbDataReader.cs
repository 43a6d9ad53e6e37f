// Stand-in for System.Data.OleDb's data reader on the Access engine (see OleDbConnection.cs):
// reads SQLite rows through Mono.Data.Sqlite and hands values back as Access types.
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbDataReader : IDisposable
    {
        private readonly SqliteCommand command;
        private readonly SqliteDataReader reader;
        private readonly Type[] types;

        internal OleDbDataReader(SqliteCommand command, SqliteDataReader reader)
        {
            this.command = command;
            this.reader = reader;
            types = new Type[reader.FieldCount];
            for (int i = 0; i < types.Length; i++)
            {
                string declared = reader.GetDataTypeName(i);
                types[i] = string.IsNullOrEmpty(declared) ? ExpressionType(i) : AccessType(declared);
            }
        }

        public bool HasRows
        {
            get { return reader.HasRows; }
        }

        public int FieldCount
        {
            get { return reader.FieldCount; }
        }

        public bool Read()
        {
            try
            {
                return reader.Read();
            }
            catch (SqliteException e)
            {
                throw new OleDbException(e);
            }
        }

        public string GetName(int i)
        {
            return reader.GetName(i);
        }

        public object GetValue(int i)
        {
            object value = reader.GetValue(i);
            if (types[i] == null || value is DBNull || value.GetType() == types[i])
                return value;
            return Convert.ChangeType(value, types[i], CultureInfo.InvariantCulture);
        }

        public object this[int i]
        {
            get { return GetValue(i); }
        }

        /// <summary>
        /// Names match without regard to case; an unknown name throws IndexOutOfRangeException.
        /// </summary>
        public object this[string name]
        {
            get
            {
                // The first column whose name matches in any case wins, in column order;
                // System.Data.OleDb tries an exact-case match first, so where two column names
                // differ only in case the two readers can return different columns.
                for (int i = 0; i < reader.FieldCount; i++)
                    if (string.Equals(reader.GetName(i), name, StringComparison.OrdinalIgnoreCase))
                        return GetValue(i);
                throw new IndexOutOfRangeException(name);
            }
        }

        public void Close()
        {
            reader.Close();
            // Closing also disposes the SqliteCommand that ran the query, which
            // System.Data.OleDb's Close does not do to its command.
            command.Dispose();
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// The Access type of the column types 005's tables declare; null keeps SQLite's value.
        /// </summary>
        private static Type AccessType(string declared)
        {
            switch (Regex.Replace(declared, @"\(.*", "").Trim().ToUpperInvariant())
            {
                case "INT":
                case "INTEGER":
                    return typeof(int);
                case "SINGLE":
                    return typeof(float);
                case "FLOAT":
                    return typeof(double);
                case "DATE":
                    return typeof(DateTime);
                case "VARCHAR":
                    return typeof(string);
            }
            return null;
        }

        /// <summary>
        /// SQLite declares no type for a computed column. As in Access, Year() gives a 16-bit
        /// integer (also under min/max), count() a 32-bit one, sum() and avg() a double, and
        /// min() and max() the type of their column in the first table after FROM.
        /// </summary>
        private Type ExpressionType(int i)
        {
            RegexOptions opt = RegexOptions.IgnoreCase | RegexOptions.Singleline;
            Match select = Regex.Match(command.CommandText, @"^\s*SELECT\s+(?:DISTINCT\s+)?(.*?)\s+FROM\s+(\[[^\]]+\]|\w+)", opt);
            if (!select.Success)
                return null;
            string list = select.Groups[1].Value;
            int depth = 0, start = 0, n = 0;
            string item = null;
            for (int k = 0; k <= list.Length && item == null; k++)
            {
                if (k == list.Length || (list[k] == ',' && depth == 0))
                {
                    if (n++ == i)
                        item = list.Substring(start, k - start);
                    start = k + 1;
                }
                else if (list[k] == '(')
                    depth++;
                else if (list[k] == ')')
                    depth--;
            }
            if (item == null)
                return null;
            item = Regex.Replace(item, @"\s+AS\s+(\[[^\]]*\]|\w+)\s*$", "", opt).Trim();
            if (Regex.IsMatch(item, @"\bYear\s*\(", opt))
                return typeof(short);
            Match call = Regex.Match(item, @"^(\w+)\s*\((.*)\)$", opt);
            if (!call.Success)
                return null;
            switch (call.Groups[1].Value.ToLowerInvariant())
            {
                case "count":
                    return typeof(int);
                case "sum":
                case "avg":
                    return typeof(double);
                case "min":
                case "max":
                    string column = call.Groups[2].Value.Trim().TrimStart('[').TrimEnd(']');
                    using (SqliteCommand pragma = command.Connection.CreateCommand())
                    {
                        pragma.CommandText = "PRAGMA table_info(" + select.Groups[2].Value + ")";
                        using (SqliteDataReader dr = pragma.ExecuteReader())
                            while (dr.Read())
                                if (string.Equals((string)dr["name"], column, StringComparison.OrdinalIgnoreCase))
                                    return AccessType((string)dr["type"]);
                    }
                    break;
            }
            return null;
        }
    }
}

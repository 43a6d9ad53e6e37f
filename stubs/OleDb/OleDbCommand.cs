// Stand-in for System.Data.OleDb's command and parameters on the Access engine (see
// OleDbConnection.cs): runs SWAP_NG's Access SQL on SQLite through Mono.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbCommand
    {
        internal OleDbCommand(OleDbConnection connection)
        {
            Connection = connection;
            Parameters = new OleDbParameterCollection();
        }

        public string CommandText { get; set; }
        public OleDbConnection Connection { get; private set; }
        public OleDbParameterCollection Parameters { get; private set; }

        public OleDbDataReader ExecuteReader()
        {
            SqliteCommand cmd = ToSqlite();
            try
            {
                return new OleDbDataReader(cmd, cmd.ExecuteReader());
            }
            catch (SqliteException e)
            {
                cmd.Dispose();
                throw new OleDbException(e);
            }
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = ToSqlite())
            {
                try
                {
                    return cmd.ExecuteNonQuery();
                }
                catch (SqliteException e)
                {
                    throw new OleDbException(e);
                }
            }
        }

        /// <summary>
        /// The first column of the first row, or null when there is no row.
        /// </summary>
        public object ExecuteScalar()
        {
            using (OleDbDataReader dr = ExecuteReader())
                return dr.Read() ? dr[0] : null;
        }

        private SqliteCommand ToSqlite()
        {
            if (Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("The connection is not open.");
            SqliteCommand cmd = Connection.sqlite.CreateCommand();
            cmd.CommandText = ToSqliteSql(CommandText);
            // SQLite binds unnamed parameters to the ? marks in order, as OLE DB does.
            foreach (OleDbParameter p in Parameters.list)
            {
                SqliteParameter sp = new SqliteParameter();
                sp.Value = p.SentValue();
                cmd.Parameters.Add(sp);
            }
            return cmd;
        }

        /// <summary>
        /// The Access SQL in 005's statements that SQLite reads otherwise or not at all:
        /// "text" and #yyyy-mm-dd# literals become 'text' and 'yyyy-mm-dd' (dates are kept as
        /// that text, which sorts and compares in date order); AUTOINCREMENT PRIMARY KEY; and
        /// ALTER TABLE ... ADD CONSTRAINT, which SQLite lacks: UNIQUE becomes a unique index,
        /// FOREIGN KEY ... ON DELETE CASCADE a trigger that deletes the rows of a deleted parent.
        /// Year() is an added function (OleDbConnection.cs); ? parameters, [names] and `names`
        /// SQLite reads as they are.
        /// </summary>
        internal static string ToSqliteSql(string sql)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'' || c == '[' || c == '`')
                {
                    int end = sql.IndexOf(c == '[' ? ']' : c, i + 1);
                    if (end < 0)
                        end = sql.Length - 1;
                    sb.Append(sql, i, end - i + 1);
                    i = end;
                }
                else if (c == '"' || c == '#')
                {
                    StringBuilder text = new StringBuilder();
                    int j = i + 1;
                    for (; j < sql.Length; j++)
                    {
                        if (sql[j] == c)
                        {
                            if (c == '"' && j + 1 < sql.Length && sql[j + 1] == '"')
                                j++;
                            else
                                break;
                        }
                        text.Append(sql[j]);
                    }
                    sb.Append('\'').Append(text.ToString().Replace("'", "''")).Append('\'');
                    i = j;
                }
                else
                    sb.Append(c);
            }
            sql = sb.ToString();

            RegexOptions opt = RegexOptions.IgnoreCase | RegexOptions.Singleline;
            sql = Regex.Replace(sql, @"\bAUTOINCREMENT\s+PRIMARY\s+KEY\b", "INTEGER PRIMARY KEY AUTOINCREMENT", opt);
            Match m = Regex.Match(sql, @"^\s*ALTER\s+TABLE\s+(\[[^\]]+\]|\w+)\s+ADD\s+CONSTRAINT\s+(\w+)\s+(.*?)\s*;?\s*$", opt);
            if (m.Success)
            {
                string table = m.Groups[1].Value, name = m.Groups[2].Value;
                Match u = Regex.Match(m.Groups[3].Value, @"^UNIQUE\s*(\(.*\))$", opt);
                if (u.Success)
                    return "CREATE UNIQUE INDEX [" + name + "] ON " + table + " " + u.Groups[1].Value;
                Match f = Regex.Match(m.Groups[3].Value, @"^FOREIGN\s+KEY\s*\((.*?)\)\s*REFERENCES\s+(\[[^\]]+\]|\w+)\s*\((.*?)\)\s*ON\s+DELETE\s+CASCADE$", opt);
                if (f.Success)
                    return "CREATE TRIGGER [" + name + "] AFTER DELETE ON " + f.Groups[2].Value
                        + " BEGIN DELETE FROM " + table + " WHERE " + f.Groups[1].Value + " = OLD." + f.Groups[3].Value + "; END";
            }
            return sql;
        }
    }

    public enum OleDbType
    {
        VarChar,
        Integer,
        Single
    }

    public class OleDbParameter
    {
        private readonly OleDbType? type;
        private readonly int size;

        internal OleDbParameter(OleDbType? type, int size, object value)
        {
            this.type = type;
            this.size = size;
            Value = value;
        }

        public object Value { get; set; }

        /// <summary>
        /// A typed parameter sends its value as that type; a VarChar with a size sends at most
        /// that many characters.
        /// </summary>
        internal object SentValue()
        {
            if (type == null || Value == null || Value is DBNull)
                return Value;
            switch (type.Value)
            {
                case OleDbType.Integer:
                    return Convert.ToInt32(Value);
                case OleDbType.Single:
                    return Convert.ToSingle(Value);
                default:
                    string s = Convert.ToString(Value);
                    return size > 0 && s.Length > size ? s.Substring(0, size) : s;
            }
        }
    }

    /// <summary>
    /// OLE DB binds parameters by position, so the names given are not kept.
    /// </summary>
    public class OleDbParameterCollection
    {
        internal readonly List<OleDbParameter> list = new List<OleDbParameter>();

        public OleDbParameter Add(string name, OleDbType type)
        {
            return Add(name, type, 0);
        }

        public OleDbParameter Add(string name, OleDbType type, int size)
        {
            OleDbParameter p = new OleDbParameter(type, size, null);
            list.Add(p);
            return p;
        }

        public OleDbParameter AddWithValue(string name, object value)
        {
            OleDbParameter p = new OleDbParameter(null, 0, value);
            list.Add(p);
            return p;
        }

        public void Clear()
        {
            list.Clear();
        }
    }
}

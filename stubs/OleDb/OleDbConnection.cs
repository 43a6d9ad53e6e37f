// Stand-in for the Microsoft Access engine behind System.Data.OleDb (provider
// Microsoft.ACE.OLEDB.12.0), which does not exist off Windows. Written from the calls in
// SWAP_NG only; it is not the original library. It is compiled into SWAP_NG, where these
// types take the place of the framework's System.Data.OleDb ones (warning CS0436).
// Each database is an SQLite file at the connection string's Data Source (Provider and Mode are
// ignored), so an *.mdb picked in the program is an SQLite file; Mono.Data.Sqlite does the work.
// OleDbCommand carries over the few pieces of Access SQL that 005's statements use and SQLite
// lacks; OleDbDataReader hands back values as the Access types 005 casts them to.
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal SqliteConnection sqlite;

        static OleDbConnection()
        {
            SqliteFunction.RegisterFunction(typeof(YearFunction));
        }

        public string ConnectionString { get; set; }

        public ConnectionState State
        {
            get { return sqlite == null ? ConnectionState.Closed : sqlite.State; }
        }

        /// <summary>
        /// As with Access, a missing file does not open; an empty file opens as an empty database.
        /// Like Access's implicit transactions, a statement's write is not forced to disk before
        /// the next one runs (Synchronous=Off); 005 writes ET and precip one row per statement.
        /// </summary>
        public void Open()
        {
            string path = "";
            foreach (string part in ConnectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                    path = part.Substring(eq + 1).Trim();
            }
            try
            {
                sqlite = new SqliteConnection("Data Source=" + path + ";FailIfMissing=True;Synchronous=Off");
                sqlite.Open();
            }
            catch (Exception e)
            {
                sqlite = null;
                throw new OleDbException(e);
            }
        }

        public void Close()
        {
            if (sqlite != null)
                sqlite.Close();
        }

        public OleDbCommand CreateCommand()
        {
            return new OleDbCommand(this);
        }

        /// <summary>
        /// Only the Tables schema: columns TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, TABLE_TYPE
        /// ("TABLE", "VIEW" or "SYSTEM TABLE"); a non-null restriction keeps the rows whose column
        /// of the same position equals it.
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            if (schema != OleDbSchemaGuid.Tables)
                throw new ArgumentException("Only OleDbSchemaGuid.Tables is available.");
            DataTable table = new DataTable("Tables");
            foreach (string column in new string[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE" })
                table.Columns.Add(column, typeof(string));
            try
            {
                using (SqliteCommand cmd = sqlite.CreateCommand())
                {
                    cmd.CommandText = "SELECT name, type FROM sqlite_master WHERE type IN ('table', 'view') ORDER BY name";
                    using (SqliteDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            string name = dr.GetString(0);
                            string type = name.StartsWith("sqlite_") ? "SYSTEM TABLE" : dr.GetString(1).ToUpperInvariant();
                            object[] row = new object[] { null, null, name, type };
                            bool keep = true;
                            for (int i = 0; i < restrictions.Length && i < row.Length; i++)
                                if (restrictions[i] != null && !restrictions[i].Equals(row[i]))
                                    keep = false;
                            if (keep)
                                table.Rows.Add(row);
                        }
                    }
                }
            }
            catch (SqliteException e)
            {
                throw new OleDbException(e);
            }
            return table;
        }
    }

    public sealed class OleDbSchemaGuid
    {
        // Only a tag for GetOleDbSchemaTable; its value means nothing here.
        public static readonly Guid Tables = Guid.NewGuid();
    }

    /// <summary>
    /// Every failure of the database engine, as Access reports it.
    /// </summary>
    public sealed class OleDbException : DbException
    {
        internal OleDbException(Exception inner)
            : base(inner.Message, inner)
        {
        }
    }

    /// <summary>
    /// Access's Year(date). Dates are stored as 'yyyy-mm-dd' text (see OleDbCommand).
    /// </summary>
    [SqliteFunction(Name = "Year", Arguments = 1, FuncType = FunctionType.Scalar)]
    internal class YearFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] is DBNull)
                return DBNull.Value;
            return Convert.ToDateTime(args[0], CultureInfo.InvariantCulture).Year;
        }
    }
}

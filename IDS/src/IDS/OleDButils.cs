using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace IDS
{
    /// <summary>
    /// Table, field and value lists of an Access database, for SWAP_NG's database pickers. It is
    /// compiled into SWAP_NG, not IDS.dll, so that it runs on SWAP_NG's OleDb stand-in. A database
    /// that can't be opened or read gives an empty list.
    /// </summary>
    public static class OleDButils
    {
        /// <summary>
        /// The user tables, leaving out ArcGIS's own GDB_ tables of a personal geodatabase.
        /// </summary>
        public static List<string> BuildTableList(string db)
        {
            List<string> tables = new List<string>();
            OleDbConnection conn = Open(db);
            if (conn != null)
            {
                try
                {
                    tables = BuildTableList(conn, "GDB_");
                }
                catch (OleDbException)
                {
                }
                conn.Close();
            }
            return tables;
        }

        /// <summary>
        /// The user tables of an open connection whose names don't start with skipPrefix.
        /// </summary>
        public static List<string> BuildTableList(OleDbConnection conn, string skipPrefix)
        {
            List<string> tables = new List<string>();
            DataTable schema = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
            foreach (DataRow row in schema.Rows)
            {
                string name = (string)row["TABLE_NAME"];
                if (!name.StartsWith(skipPrefix))
                    tables.Add(name);
            }
            return tables;
        }

        /// <summary>
        /// The distinct values of fields[i] in tables[i] over all i, as sorted text: the service-area
        /// keys a demand can be given. Pairs not yet chosen (null or empty) are skipped.
        /// </summary>
        public static List<string> GetChoices(string db, List<string> tables, List<string> fields)
        {
            List<string> choices = new List<string>();
            OleDbConnection conn = Open(db);
            if (conn == null)
                return choices;
            OleDbCommand cmd = conn.CreateCommand();
            for (int i = 0; i < tables.Count; i++)
            {
                if (string.IsNullOrEmpty(tables[i]) || string.IsNullOrEmpty(fields[i]))
                    continue;
                cmd.CommandText = "SELECT DISTINCT [" + fields[i] + "] FROM [" + tables[i] + "]";
                try
                {
                    OleDbDataReader dr = cmd.ExecuteReader();
                    while (dr.Read())
                    {
                        object o = dr[0];
                        if (!(o is DBNull) && choices.IndexOf(o.ToString()) < 0)
                            choices.Add(o.ToString());
                    }
                    dr.Close();
                }
                catch (OleDbException)
                {
                }
            }
            conn.Close();
            choices.Sort();
            return choices;
        }

        /// <summary>
        /// The column names of a table, in table order.
        /// </summary>
        public static List<string> BuildFieldList(string db, string table)
        {
            List<string> fields = new List<string>();
            OleDbConnection conn = Open(db);
            if (conn == null)
                return fields;
            OleDbCommand cmd = conn.CreateCommand();
            cmd.CommandText = "SELECT * FROM [" + table + "]";
            try
            {
                OleDbDataReader dr = cmd.ExecuteReader();
                for (int i = 0; i < dr.FieldCount; i++)
                    fields.Add(dr.GetName(i));
                dr.Close();
            }
            catch (OleDbException)
            {
            }
            conn.Close();
            return fields;
        }

        private static OleDbConnection Open(string db)
        {
            OleDbConnection conn = new OleDbConnection();
            conn.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + db;
            try
            {
                conn.Open();
                return conn;
            }
            catch (OleDbException)
            {
                return null;
            }
        }
    }
}

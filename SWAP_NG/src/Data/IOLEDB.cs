/*
 * Wraps an OLE DB connection to a file whose path is the database name, opened through the ACE
 * provider. Setting DBName calls Open, which leaves an already open connection untouched and
 * otherwise builds the connection string from the path and opens it. An OleDbException makes Open
 * return false.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace SWAP_NG.Data
{
    [Serializable]
    public class IOLEDB : IDB
    {
        [NonSerialized]
        public OleDbConnection accessCon = new OleDbConnection();
        [NonSerialized]
        public OleDbCommand transCmd;

        public override String DBName
        {
            get
            {
                return dbName;
            }
            set 
            {
                dbName = value;
                
                Open();
            } 
        }

        public override bool Open()
        {
            if (accessCon == null)
                accessCon = new OleDbConnection();
            // An open connection is kept as it is, so a new DBName only takes effect once the
            // connection has been closed.
            if (accessCon.State != ConnectionState.Open)
            {
                accessCon.ConnectionString = "Mode=12;Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + DBName;
                try
                {
                    accessCon.Open();
                    return accessCon.State == ConnectionState.Open;
                }
                catch (OleDbException)
                {
                }
                return false;
            }
            else
                return true;
        }
        public override bool IsOpen() 
        {
            // A null connection is recreated and opened first, so the state check below has an
            // object to read.
            if (accessCon == null)
                Open();
            return accessCon.State == ConnectionState.Open;  
        }
    }
}

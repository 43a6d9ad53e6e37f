/*
 * Abstract base for database wrappers: subclasses supply a name property, an open attempt and an
 * open-state check.
 */
using System;
using System.Data.OleDb;
using MySql.Data.MySqlClient;

namespace SWAP_NG.Data
{
    [Serializable]
    public abstract class IDB
    {
        public string dbName = null;

        public abstract String DBName { get; set; }
        abstract public bool IsOpen ();
        abstract public bool Open();
    }
}

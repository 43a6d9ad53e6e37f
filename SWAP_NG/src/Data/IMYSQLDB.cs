/*
 * Wraps a MySQL connection whose account depends on the password: with none it signs in as the
 * reader using the configured password, otherwise as the editor with the supplied one. Setting
 * DBName or Password calls Open, which closes any open connection, rebuilds the connection string
 * and reopens. A failed open sets CanOpen to false, after which every Open returns false until
 * CanOpen is set true again.
 */
using System;
using System.Configuration;
using System.Data;
using MySql.Data.MySqlClient;

namespace SWAP_NG.Data
{
    [Serializable]
    public class IMYSQLDB : IDB
    {
        [NonSerialized]
        public MySqlConnection mysqlCon = new MySqlConnection();
        [NonSerialized]
        public MySqlCommand transCmd;

        /// <summary>
        /// Latch cleared by a failed open; while it is false, Open returns at once without touching
        /// the connection.
        /// </summary>
        bool canOpen = true;
        public bool CanOpen
        {
            get { return canOpen; }
            set { canOpen = value; }
        }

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
            if (!CanOpen)
                return false;

            if(mysqlCon == null)
                mysqlCon = new MySqlConnection();
            // The connection string can only be replaced on a closed connection, so an open one is
            // closed first.
            if (mysqlCon.State == ConnectionState.Open)
                mysqlCon.Close();
            // Server and the reader's password come from the program's configuration file.
            mysqlCon.ConnectionString = "Data Source=" + ConfigurationManager.AppSettings["MySqlServer"] + ";Database=et_toolbox;connection timeout=10;";
            if (String.IsNullOrEmpty(passwd))
                mysqlCon.ConnectionString += ";User Id=reader;Password=" + ConfigurationManager.AppSettings["MySqlReaderPassword"];
            else
            {
                mysqlCon.ConnectionString += ";User ID=editor";
                // Setting the password through the builder quotes it as needed, so characters such
                // as ';' or '=' in it stay part of one value.
                MySqlConnectionStringBuilder csb = new MySqlConnectionStringBuilder(mysqlCon.ConnectionString);
                csb.Password = Password;
                mysqlCon.ConnectionString = csb.ConnectionString;
            }
            try
            {
                mysqlCon.Open();
                return mysqlCon.State == ConnectionState.Open;                
            }
            catch (MySqlException)
            {
                CanOpen = false;
                // Clearing the password re-enters Open through the Password and DBName setters,
                // which returns false at once because CanOpen is already false.
                Password = null;            
            }
            return false;
        }

        private string passwd = null;
        public string Password
        {
            get
            {
                return passwd;
            }
            set
            {
                passwd = value;
                // Reassigning the name runs Open again, so new credentials take effect
                // immediately.
                DBName = DBName;
            }
        }

        public override bool IsOpen() 
        {
            return mysqlCon != null && mysqlCon.State == ConnectionState.Open;  
        }
    }
}

/*
 * Keeps the crop table (name, minimum and maximum root depth, MAD, days to full cover) in either
 * an OLE DB database or a MySQL database behind one abstract base. Make reads an "ICrop_DB"
 * element from the project XML, picks the subclass by its Type text and lets LoadState restore the
 * database name. SaveState writes the same shape back, so the type name it writes must equal one
 * of the strings Make compares against. Each subclass puts its own connection wrapper in the
 * shared db field and exposes it typed through DB. StoreCrops empties the table before writing the
 * given list.
 */
using System;
using System.Collections.Generic;
using IDS;
using System.Data;
using System.Data.OleDb;
using System.Data.Common;

using MySql.Data.MySqlClient;
using System.Windows.Forms;

namespace SWAP_NG.Data
{
    [Serializable()]
    public abstract class ICropDB
    {
        /// <summary>
        /// Connection wrapper shared by SaveState and LoadState; each subclass constructor assigns
        /// its own kind, and the DB properties cast it back to that kind.
        /// </summary>
        public IDB db;

        public abstract List<CropData.CropItem> GetCropList();
        public abstract void StoreCrops(List<CropData.CropItem> cropList);

        public abstract bool IsOK();
        public abstract void CreateTables();



        /// <summary>
        /// Returns null when the navigator has no "ICrop_DB" child, so callers must handle a
        /// missing crop database; in the other case the navigator is moved back to the parent,
        /// leaving it where it started.
        /// </summary>
        public static ICropDB Make(IDSXmlNav nav)
        {

            ICropDB icd = null;
            // does the file create a ICrop_DB or is it still in the old Format where the Crop_DB element does not exist?
            if (nav.MoveToChild("ICrop_DB"))
            {
                string type = nav.GetElementVal("Type");
                // These strings must match GetType().ToString() as written by SaveState, so
                // renaming either class or its namespace stops saved files from loading.
                if (type == "SWAP_NG.Data.Crop_DB_OLEDB")
                {
                    icd = new Data.Crop_DB_OLEDB();
                }
                else if (type == "SWAP_NG.Data.Crop_DB_MySQL")
                {
                    icd = new Data.Crop_DB_MySQL();
                }
                else
                {
                    throw (new Exception("Invalid database type: " + type));
                }


                // LoadState runs while positioned on "ICrop_DB" and looks for the nested "Crop_DB"
                // element there.
                icd.LoadState(nav);
                nav.MoveToParent();
            }
		
		    return (icd);
        }

        public virtual void SaveState(IDSXmlTextWriter writer)
        {



            // Type goes first and the nested Crop_DB element holds DBName, the same layout Make
            // and LoadState read.
            writer.WriteStartElement("ICrop_DB");
            writer.SetElementVal("Type", this.GetType().ToString());

            writer.WriteStartElement("Crop_DB");
            writer.SetElementVal("DBName", this.db.DBName);
            writer.WriteEndElement();

            writer.WriteEndElement();

        }
        /// <summary>
        /// When no "Crop_DB" child exists, returns false and leaves DBName unchanged.
        /// </summary>
        public virtual bool LoadState(IDSXmlNav nav)
        {

            if (nav.MoveToChild("Crop_DB"))
            {
                this.db.DBName = nav.GetElementVal("DBName");
                nav.MoveToParent();
                return (true);
            }
            else
            {
                return (false);
            }
        }


    }

    [Serializable()]
    class Crop_DB_OLEDB : ICropDB
    {

        public Crop_DB_OLEDB()
        {
            db = new IOLEDB();
        }

        public IOLEDB DB
        {
            get
            {
                return ((IOLEDB)db);
            }
        }

        public override bool IsOK()
        {
            bool tablefound = false;

            // The restriction array is catalog, schema, table name, table type; "TABLE" limits the
            // result to user tables.
            DataTable tables = DB.accessCon.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
            foreach (DataRow row in tables.Rows)
            {
                string curTable = (string)row["TABLE_NAME"];
                // Lowercasing lets "Crop Data" in any letter case count as found.
                if (curTable.ToLower() == "crop data")
                {
                    tablefound = true;
                }
            }

            return (tablefound);

        }
        public override void CreateTables()
        {

            OleDbCommand comCreateTable = DB.accessCon.CreateCommand();
            // Crop Name is the primary key here, so a second row with the same name is rejected on
            // insert.
            comCreateTable.CommandText = "Create Table [Crop Data] ([Crop Name] varchar(20) PRIMARY KEY, [Min Root Depth] float, [Max Root Depth] float, MAD float, [Days To Full Cover] int)";
            // An existing table or a connection that is not open is ignored silently, so this can
            // be called every time.
            try
            {
                comCreateTable.ExecuteNonQuery();
            }
            catch (OleDbException)
            {
            }
            catch (System.InvalidOperationException)
            {
            }


        }
        public override List<CropData.CropItem> GetCropList()
        {

            List<CropData.CropItem> cropList = new List<CropData.CropItem>();
            // With the connection closed, an empty list is returned rather than an error.
            if (db.IsOpen())
            {


                OleDbCommand comCrop = DB.accessCon.CreateCommand();

                comCrop.CommandText = "SELECT * FROM [crop data] ORDER BY [Crop Name]";
                OleDbDataReader rdrCrop = comCrop.ExecuteReader();


                while (rdrCrop.Read())
                {
                    string cur_crop = (string)rdrCrop["Crop Name"];

                    // For repeated names only the first row read is kept.
                    CropData.CropItem ci2 = cropList.Find(delegate(CropData.CropItem c) { return c.name == cur_crop; });

                    if (ci2 == null)
                    {
                        // OLE DB returns the float columns as double, so each value is unboxed to
                        // double before narrowing; unboxing straight to float would throw. The
                        // constructor takes days to full cover before MAD, not in column order.
                        cropList.Add(new CropData.CropItem((string)rdrCrop["Crop Name"], (float)(double)rdrCrop["min root depth"], (float)(double)rdrCrop["max root depth"], (int)rdrCrop["days to full cover"], (float)(double)rdrCrop["MAD"]));
                    }
                }
                rdrCrop.Close();

            }

            return (cropList);
        }

        public override void StoreCrops(List<CropData.CropItem> cropList)
        {

            OleDbCommand clearCom = DB.accessCon.CreateCommand();

            clearCom.CommandText = "DELETE FROM [Crop Data]";
            clearCom.ExecuteNonQuery();

            if (cropList.Count > 0)
            {
                foreach (CropData.CropItem ci in cropList)
                {


                    // OLE DB binds "?" placeholders by position, so the five parameters must be
                    // added in the same order as the column list; their names are not used for
                    // matching.
                    clearCom.CommandText = "INSERT INTO [Crop Data] (`Crop Name`, `Min Root Depth`, `Max Root Depth`, `MAD`, `Days To Full Cover`) VALUES ";
                    clearCom.CommandText += "(?, ?, ?, ?, ?);";
                    // Clearing keeps exactly five parameters on the reused command for each row.
                    clearCom.Parameters.Clear();
                    // A null name is stored as an empty string.
                    clearCom.Parameters.AddWithValue("@name", ci.name ?? "");
                    clearCom.Parameters.AddWithValue("@initdepth", ci.initdepth);
                    clearCom.Parameters.AddWithValue("@maxdepth", ci.maxdepth);
                    clearCom.Parameters.AddWithValue("@mad", ci.mad);
                    clearCom.Parameters.AddWithValue("@fullcover", (Int16)ci.fullcover);

                    clearCom.ExecuteNonQuery();
                }

            }

        }
    }

    [Serializable()]
    class Crop_DB_MySQL : ICropDB
    {

        public IMYSQLDB DB
        {
            get
            {
                return ((IMYSQLDB)db);
            }
        }

        public Crop_DB_MySQL()
        {
            db = new IMYSQLDB();
        }



        public override bool IsOK()
        {

            bool tablefound = false;

            // Show tables
            MySqlCommand com = DB.mysqlCon.CreateCommand();
            // "show tables" yields one column of table names, read by index below.
            com.CommandText = "show tables";


            MySqlDataReader dr = com.ExecuteReader();
            while (dr.Read())
            {
                string curTable = (string)dr.GetValue(0);
                if (curTable.ToLower() == "crop data")
                {
                    tablefound = true;
                }
            }
            dr.Close();

            return (tablefound);

        }
        public override void CreateTables()
        {


            // Checking first means the CREATE only runs when the table is missing.
            bool tablefound = false;
            // Show tables
            MySqlCommand com = DB.mysqlCon.CreateCommand();
            com.CommandText = "show tables";


            MySqlDataReader dr = com.ExecuteReader();
            while (dr.Read())
            {
                string curTable = (string)dr.GetValue(0);
                if (curTable.ToLower() == "crop data")
                {
                    tablefound = true;
                }
            }
            dr.Close();

            if (!tablefound)
            {
                // Create Crop Data table doesn´t exist yet		
                com.CommandText = "Create Table `Crop Data` (`Crop Name` varchar(20) default NULL, `Min Root Depth` float default NULL, `Max Root Depth` float default NULL, MAD float, `Days To Full Cover` int default NULL)";
                try { com.ExecuteNonQuery(); }
                catch (MySql.Data.MySqlClient.MySqlException exp)
                {
                    // A failure is shown to the user and not rethrown, so the caller continues as
                    // if the table exists.
                    MessageBox.Show(exp.Message, "Failed to create table Crop Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }


        }
        public override List<CropData.CropItem> GetCropList()
        {

            List<CropData.CropItem> cropList = new List<CropData.CropItem>();
            if (db.IsOpen())
            {


                MySqlCommand comCrop = DB.mysqlCon.CreateCommand();

                // The "Precip" row is left out of the list.
                comCrop.CommandText = "SELECT * FROM `crop data` WHERE `Crop Name` <> 'Precip' ORDER BY `Crop Name`";
                MySqlDataReader rdrCrop = comCrop.ExecuteReader();


                while (rdrCrop.Read())
                {
                    string cur_crop = (string)rdrCrop["Crop Name"];

                    CropData.CropItem ci2 = cropList.Find(delegate(CropData.CropItem c) { return c.name == cur_crop; });

                    if (ci2 == null)
                    {
                        // MySQL returns these columns as float directly, so no double step is
                        // needed here.
                        cropList.Add(new CropData.CropItem((string)rdrCrop["Crop Name"], (float)rdrCrop["min root depth"], (float)rdrCrop["max root depth"], (int)rdrCrop["days to full cover"], (float)rdrCrop["MAD"]));
                    }
                }
                // The reader must be closed before the same connection can run the next query.
                rdrCrop.Close();

                // Now Get All (ET-)Crops from the ET database
                comCrop.CommandText = "SELECT DISTINCT Crop FROM `ET` ORDER BY Crop";
                rdrCrop = comCrop.ExecuteReader();
                while (rdrCrop.Read())
                {
                    string cur_crop = (string)rdrCrop["Crop"];

                    CropData.CropItem ci2 = cropList.Find(delegate(CropData.CropItem c) { return c.name == cur_crop; });

                    if (ci2 == null)
                    {

                        cropList.Add(new CropData.CropItem((string)rdrCrop["Crop"]));

                    }
                }
                rdrCrop.Close();


            }

            return (cropList);
        }

        /// <summary>
        /// All rows go in one multi-row INSERT with numbered parameters, so a failure inserts none
        /// of them, though the DELETE has already run.
        /// </summary>
        public override void StoreCrops(List<CropData.CropItem> cropList)
        {

            MySqlCommand clearCom = DB.mysqlCon.CreateCommand();

            clearCom.CommandText = "DELETE FROM `crop data`";
            clearCom.ExecuteNonQuery();

            clearCom.CommandText = "INSERT INTO `crop data` (`Crop Name`, `Min Root Depth`, `Max Root Depth`, `MAD`, `Days To Full Cover`) VALUES ";
            // With an empty list only the DELETE runs and the table ends up empty.
            if (cropList.Count > 0)
            {
                int i = 0;
                foreach (CropData.CropItem ci in cropList)
                {
                    // Two crops give "(@name0, ...),(@name1, ...)," with a trailing comma that the
                    // Substring below removes.
                    clearCom.CommandText += "(@name" + i + ", @initdepth" + i + ", @maxdepth" + i + ", @mad" + i + ", @fullcover" + i + "),";
                    clearCom.Parameters.AddWithValue("@name" + i, ci.name ?? "");
                    clearCom.Parameters.AddWithValue("@initdepth" + i, ci.initdepth);
                    clearCom.Parameters.AddWithValue("@maxdepth" + i, ci.maxdepth);
                    clearCom.Parameters.AddWithValue("@mad" + i, ci.mad);
                    clearCom.Parameters.AddWithValue("@fullcover" + i, (Int16)ci.fullcover);
                    i++;
                }
                clearCom.CommandText = clearCom.CommandText.Substring(0, clearCom.CommandText.Length - 1);
                clearCom.ExecuteNonQuery();
            }

        }
    }

}

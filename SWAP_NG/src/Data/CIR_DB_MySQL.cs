/*
 * Stores and reads daily ET and precipitation values for named locations in a MySQL database,
 * where each location belongs to a source string. CreateTables builds a location table plus
 * several tables tied to it by cascading foreign keys, so deleting a location row also removes its
 * data. Most reads and writes first turn a location name and source into the numeric ID through
 * GetLocID, then query ET or Precip by that ID. Bulk writes (AddET, StorePrecip) run on
 * DB.transCmd, which StartTransaction creates along with a table lock that EndTransaction
 * releases. Lists and dates are cached in fields, and sourceType, the current source, is changed
 * as a side effect of GetLocationsBySource and GetCrops and then used by methods that take no
 * source argument.
 */
using System;
using System.Collections.Generic;
using References;

namespace SWAP_NG.Data
{
    /// <summary>
    /// Marked serializable; OnDeserialized at the end reopens the database once an instance is
    /// restored.
    /// </summary>
    [Serializable]
    public class CIR_DB_MySQL : ICIR
    {
        /// <summary>
        /// Casts the inherited db field to IMYSQLDB; every query here goes through its mysqlCon
        /// connection or its shared transCmd command.
        /// </summary>
        public IMYSQLDB DB
        {
            get
            {
                return (IMYSQLDB)db;
            }
        }

        /// <summary>
        /// Only creates the IMYSQLDB wrapper; in this class nothing calls Open except
        /// OnDeserialized, yet methods such as IsOK and CreateTables use DB.mysqlCon without
        /// checking IsOpen.
        /// </summary>
        public CIR_DB_MySQL()
        {
            db = new IMYSQLDB();
        }

        /// <summary>
        /// Lists the tables with SHOW TABLES and compares each name in lower case; only location
        /// and ET are required, and the other tables CreateTables makes are not checked.
        /// </summary>
        public override bool IsOK()
        {
            // This returns false if this is an old DB with no
            // tables in it.
            bool locTableMissing = true;
            bool evapTableMissing = true;

            MySql.Data.MySqlClient.MySqlCommand cmd = DB.mysqlCon.CreateCommand();
            cmd.CommandText = "show tables";
            MySql.Data.MySqlClient.MySqlDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                string tab = (string)reader.GetValue(0);
                if (tab.ToLower() == "location")
                {
                    locTableMissing = false;
                }
                if (tab.ToLower() == "et")
                {
                    evapTableMissing = false;
                }
            }
            reader.Close();

            return (!locTableMissing && !evapTableMissing);
        }

        /// <summary>
        /// Removes every location row of the current sourceType and that source's Projected Data
        /// row; the cascading foreign keys declared in CreateTables also take that source's ET,
        /// Precip, Location Info and Location Weather rows with them. Nothing happens while the
        /// connection is closed.
        /// </summary>
        public override void ResetDB()
        {
            if (DB.IsOpen())
            {
                MySql.Data.MySqlClient.MySqlCommand cmd = DB.mysqlCon.CreateCommand();
                // One parameter serves both statements because the same command object is reused
                // with only its text changed.
                cmd.Parameters.AddWithValue("@source", sourceType);

                cmd.CommandText = "DELETE FROM location WHERE source=@source";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "DELETE FROM `Projected Data` WHERE source=@source";
                cmd.ExecuteNonQuery();
            }


        }

        /// <summary>
        /// Creates only the tables SHOW TABLES does not list, so it can run against an existing
        /// database. Each CREATE failure is shown in a message box and the remaining tables are
        /// still attempted.
        /// </summary>
        public override void CreateTables()
        {
            // Each flag stays true while its table is missing and is cleared once it is found;
            // true means create it.
            bool locTableMissing = true;
            bool evapTableMissing = true;
            bool locInfoTableMissing = true;
            bool locWeatherTableMissing = true;
            bool precipTableMissing = true;
            bool projectedTableMissing = true;
            
            MySql.Data.MySqlClient.MySqlCommand cmd = DB.mysqlCon.CreateCommand();

            // Are the tables already created?
            cmd.CommandText = "show tables";
            MySql.Data.MySqlClient.MySqlDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                // Lower-casing each returned name lets the checks match whatever case the server
                // reports.
                string tab = (string)reader.GetValue(0);
                if (tab.ToLower() == "location")
                {
                    locTableMissing = false;
                }
                if (tab.ToLower() == "et")
                {
                    evapTableMissing = false;
                }
                if (tab.ToLower() == "location info")
                {
                    locInfoTableMissing = false;
                }
                if (tab.ToLower() == "location weather")
                {
                    locWeatherTableMissing = false;
                }
                if (tab.ToLower() == "precip")
                {
                    precipTableMissing = false;
                }
                if (tab.ToLower() == "projected data")
                {
                    projectedTableMissing = false;
                }
            }
            reader.Close();




            // Location is created first because ET, Precip, Location Info and Location Weather all
            // declare foreign keys to its ID.
            if (locTableMissing)
            {
                // The unique key on (location, Source) allows one row per name and source; its
                // auto-increment ID, starting at 1, is what GetLocID returns, so 0 can mean not
                // found.
                cmd.CommandText = "Create Table Location (Location varchar(40) default NULL, Source varchar(20) default NULL, ID int(10) unsigned NOT NULL auto_increment, PRIMARY KEY (ID), UNIQUE KEY `loc_uni` (location, Source))";
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (MySql.Data.MySqlClient.MySqlException ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Failed to create table Location", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }

            if (evapTableMissing)
            {
                // The unique key on location id, date and crop is what lets REPLACE INTO in AddET
                // overwrite the value for the same day and crop instead of adding a row; ON DELETE
                // CASCADE removes these rows with their location.
                cmd.CommandText = "Create Table `ET` (ID int(10) unsigned NOT NULL auto_increment, Crop varchar(30) default NULL, `Location id` int(10) unsigned default NULL, theDate datetime default NULL, ET float default NULL, PRIMARY KEY (ID), UNIQUE KEY `uni` (`location id`, theDate, Crop), index (theDate), index(Crop), CONSTRAINT `et_con` FOREIGN KEY (`location id`) REFERENCES `location` (ID) ON DELETE CASCADE)";
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (MySql.Data.MySqlClient.MySqlException ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Failed to create table ET", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }

            if (precipTableMissing)
            {
                // Unique on location id and date, so StorePrecip's REPLACE INTO overwrites a whole
                // day's row.
                cmd.CommandText = "Create Table `Precip` (ID int(10) unsigned NOT NULL auto_increment, `Location id` int(10) unsigned default NULL, theDate datetime default NULL, Total float default NULL, Effective float default NULL, PRIMARY KEY (ID), UNIQUE KEY `uni_precip` (`location id`, theDate), index (theDate), CONSTRAINT `con_precip` FOREIGN KEY (`location id`) REFERENCES `location` (ID) ON DELETE CASCADE)";
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (MySql.Data.MySqlClient.MySqlException ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Failed to create table Precip", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }

            if (locInfoTableMissing)
            {
                // Unlike ET and Precip, this table has no unique key, so repeated inserts for the
                // same location and date add rows.
                cmd.CommandText = "Create Table `Location Info` (ID int(10) unsigned NOT NULL auto_increment, Crop varchar(30) default NULL, `Location id` int(10) unsigned default NULL, theDate datetime default NULL, Acres float default NULL, PRIMARY KEY (ID), CONSTRAINT `loc_info_id` FOREIGN KEY (`location id`) REFERENCES `location` (ID) ON DELETE CASCADE)";
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (MySql.Data.MySqlClient.MySqlException ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Failed to create table Location Info", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }

            if (locWeatherTableMissing)
            {
                // Also without a unique key; AddWeatherInfo adds a row on every call, and
                // GetWeatherStationForLocation reads the first row it gets for a year.
                cmd.CommandText = "Create Table `Location Weather` (ID int(10) unsigned NOT NULL auto_increment, station_id varchar(4), station varchar(50) default NULL, `Location id` int(10) unsigned default NULL, theDate datetime default NULL, PRIMARY KEY (ID), CONSTRAINT `loc_weather_id` FOREIGN KEY (`location id`) REFERENCES `location` (ID) ON DELETE CASCADE)";
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (MySql.Data.MySqlClient.MySqlException ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Failed to create table Location Info", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }

            if (projectedTableMissing)
            {
                // Holds projected start dates keyed only by source text, with no link to location;
                // SetProjectedPOR and DeleteProjectedET keep it at one row per source.
                cmd.CommandText = "Create Table `Projected Data` (Source varchar(20), `Projected Start` datetime default NULL)";
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (MySql.Data.MySqlClient.MySqlException ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Failed to create table Projected Data", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Reads the locations of the current sourceType; GetLocationsBySource decides whether the
        /// list is reloaded.
        /// </summary>
        public override List<string> Locations
        {
            get
            {
                return GetLocationsBySource(sourceType);
            }
        }

        // Gets a list of locations/wells - must call startTransaction & endTransaction if this is called while data is being converted.
        public override List<string> GetLocationsBySource(string source)
        {

            // The list is reloaded when the source changes or the connection is open; only a
            // closed connection with an unchanged source returns the previous list as is.
            if ((source != sourceType) || DB.IsOpen())
            {
                // The cached crop list belongs to the previous source, so GetCrops reloads it.
                if (source != sourceType)
                    locationType = null;
                // Changing sourceType here also changes the source used by later calls that take
                // none, such as GetPOR, LocationHasET and DeleteProjectedET.
                sourceType = source;
                locList.Clear();
                MySql.Data.MySqlClient.MySqlCommand cmd = DB.mysqlCon.CreateCommand();
                cmd.Parameters.AddWithValue("@source", source);
                // Rows are fetched one per query with LIMIT offset, 1 so the background worker's
                // cancellation flag is checked between rows. For a source with three locations,
                // offsets 0, 1 and 2 each add one name and offset 3 returns no rows, ending the
                // loop.
                int startRow = 0;
                bool finished = false;
                while (!finished)
                {
                    // When cancellation is pending this pass still runs its query and may add one
                    // more row before the loop stops, so the list can be partial.
                    finished = (bw != null && bw.CancellationPending);
                    cmd.CommandText = "SELECT DISTINCT location FROM location WHERE source=@source ORDER BY location LIMIT " + (startRow++) + ", 1";
                    MySql.Data.MySqlClient.MySqlDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            locList.Add((string)reader["location"]);
                        }
                    }
                    else
                        finished = true;

                    reader.Close();
                }
            }

            // The caller receives the result of IDS.Copy.DeepCopy, not the locList field itself.
            return (List<string>)IDS.Copy.DeepCopy(locList);
        }

        public override List<string> Sources
        {
            get
            {
                // Loaded only when the cached list is empty and the connection is open; once it
                // holds entries, later additions to the location table are not seen. Names come
                // from every location row, sorted.
                if (sourceList.Count == 0 && DB.IsOpen())
                {
                    // Load from DB.
                    sourceList.Clear();
                    MySql.Data.MySqlClient.MySqlCommand cmd = DB.mysqlCon.CreateCommand();
                    cmd.CommandText = "SELECT DISTINCT source FROM location ORDER BY source";
                    MySql.Data.MySqlClient.MySqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        string src = (string)reader["source"];
                        sourceList.Add(src);
                    }
                    reader.Close();
                }
                return sourceList;
            }
        }

        /// <summary>
        /// An empty location asks for crops of all locations.
        /// </summary>
        public override List<string> GetCrops()
        {
            return GetCrops("");
        }

        public override List<string> GetCrops(string location)
        {
            // Uses the current sourceType, so asking again for the location last loaded returns
            // the cached list without a query.
            return GetCrops(sourceType, location);
        }

        public override List<string> GetCrops(string source, string location)
        {
            // With a closed connection the cached list is returned whatever source or location is
            // asked for.
            if (DB.IsOpen())
            {
                // The crop list is reloaded only when source or location differ from the ones it
                // was loaded for; this call also changes sourceType for later methods.
                if ((source != sourceType) || (location != locationType))
                {
                    cropList.Clear();
                    sourceType = source;
                    locationType = location;
                    MySql.Data.MySqlClient.MySqlCommand cmd = DB.mysqlCon.CreateCommand();
                    // An empty location reads crops from the whole ET table across every source,
                    // since ET rows carry no source column.
                    if (location.Length == 0)
                    {
                        cmd.CommandText = "SELECT DISTINCT crop FROM `ET` ORDER BY crop";
                    }
                    else
                    {
                        // For an unknown location GetLocID returns 0, which matches no ET row, so
                        // the list comes back empty.
                        uint loc_id = this.GetLocID(location, source);
                        cmd.CommandText = "SELECT DISTINCT crop FROM `ET` WHERE `location id` =" + loc_id + " ORDER BY crop";
                    }

                    MySql.Data.MySqlClient.MySqlDataReader reader = null;
                    try
                    {
                        reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            cropList.Add((string)reader["crop"]);
                        }
                        reader.Close();
                    }
                    catch (Exception ex)
                    {
                        // The list keeps whatever rows were read before the failure, and because
                        // sourceType and locationType were already updated, the same request is
                        // not retried until the key changes.
                        System.Windows.Forms.MessageBox.Show(ex.Message, "Failed to Load Crops");
                    }
                    finally
                    {
                        if (reader != null)
                            reader.Close();
                    }
                }
            }
            
            return (List<string>)IDS.Copy.DeepCopy(cropList);
        }


        // Gets the earliest and latest POR (year) based upon ET data.
        public override void GetHistoricalPOR(out DateTime? theStartDate, out DateTime? theEndDate)
        {
            // DateTime.MinValue in startDateHist marks the cache as not loaded. The range spans
            // all ET rows of every location and source; an empty ET table makes MIN return NULL,
            // the fields stay at MinValue and the query runs again on the next call.
            if (startDateHist == DateTime.MinValue) 
            {
                MySql.Data.MySqlClient.MySqlCommand cmd = DB.mysqlCon.CreateCommand();
                cmd.CommandText = "SELECT min(theDate) as minDate, max(theDate) as maxDate FROM `ET`";



                MySql.Data.MySqlClient.MySqlDataReader reader = cmd.ExecuteReader();
                if (reader.Read() && (reader["minDate"] != null) && !(reader["minDate"] is DBNull))
                {
                    startDateHist = (DateTime)reader["minDate"];
                    endDateHist = (DateTime)reader["maxDate"];
                }
                reader.Close();
            }

            theStartDate = startDateHist;
            theEndDate = endDateHist;
        }

        /// <summary>
        /// Always reports no projected period, so SetPeriod skips its projected-end checks when
        /// this implementation is used.
        /// </summary>
        public override void GetProjectedPOR(out DateTime? theStartDate, out DateTime? theEndDate)
        {
            theStartDate = null;
            theEndDate = null;
        }

        /// <summary>
        /// Looks the location up under the current sourceType. Both dates stay at
        /// default(DateTime), year 1, when the location is unknown or has no ET rows.
        /// </summary>
        public override void GetPOR(string loc, out DateTime startDate, out DateTime endDate)
        {
            startDate = new DateTime();
            endDate = new DateTime();
            uint loc_id = this.GetLocID(loc, sourceType);
            if (loc_id > 0)
            {
                MySql.Data.MySqlClient.MySqlCommand cmd = DB.mysqlCon.CreateCommand();
                cmd.CommandText = "SELECT min(theDate) as minDate, max(theDate) as maxDate FROM ET WHERE `location id` = " + loc_id;
                MySql.Data.MySqlClient.MySqlDataReader reader = cmd.ExecuteReader();
                if (reader.Read() && !(reader["minDate"] is DBNull))
                {
                    startDate = (DateTime)reader["minDate"];
                    endDate = (DateTime)reader["maxDate"];
                }
                reader.Close();
            }
        }

        // Changes in the DB while the app is running are NOT part of the requirement.  So do nothing.
        public override void RefreshLocationsAndCrops()
        {

        }

        /// <summary>
        /// Cached in its own field rather than startDateHist; a MySqlException or an empty ET table
        /// leaves MinValue, so the query repeats on the next read.
        /// </summary>
        public override DateTime StartDate
        {
            get
            {
                if (startDate == DateTime.MinValue)
                {
                    MySql.Data.MySqlClient.MySqlCommand cmd = DB.mysqlCon.CreateCommand();
                    cmd.CommandText = "SELECT min(theDate) FROM `ET`";
                    try
                    {
                        object val = cmd.ExecuteScalar();
                        if (val != null && !(val is DBNull))
                        {
                            startDate = (DateTime)val;
                        }
                    }
                    catch (MySql.Data.MySqlClient.MySqlException) { }
                }

                return startDate;

            }
        }

        /// <summary>
        /// Counterpart of StartDate using max(theDate); both span the whole ET table, not one
        /// location or source.
        /// </summary>
        public override DateTime EndDate
        {
            get
            {
                if (endDate == DateTime.MinValue) 
                {
                    MySql.Data.MySqlClient.MySqlCommand cmd = DB.mysqlCon.CreateCommand();
                    cmd.CommandText = "SELECT max(theDate) FROM `ET`";
                    try
                    {
                        object val = cmd.ExecuteScalar();
                        if (val != null && !(val is DBNull))
                        {
                            endDate = (DateTime)val;
                        }
                    }
                    catch (MySql.Data.MySqlClient.MySqlException) { }

                }
                return endDate;
            }
        }

        /// <summary>
        /// Keeps one row per source by deleting the current sourceType's row before inserting. Only
        /// the date part is stored: a start of 2030-05-17 14:00 is written as 2030-05-17.
        /// </summary>
        public override void SetProjectedPOR(DateTime projstart)
        {
            MySql.Data.MySqlClient.MySqlCommand cmd = DB.mysqlCon.CreateCommand();
            cmd.Parameters.AddWithValue("@source", sourceType);
            cmd.CommandText = "DELETE FROM `Projected Data` WHERE source=@source";
            cmd.ExecuteNonQuery();
            cmd.CommandText = "INSERT INTO `Projected Data` (source, `Projected Start`) VALUES (@source, '" + projstart.ToString("yyyy-MM-dd") + "')";
            cmd.ExecuteNonQuery();

        }

        /// <summary>
        /// Removes ET and Location Weather rows of one calendar year for every location of the
        /// given source; Precip rows are kept. Calling GetLocationsBySource also makes source the
        /// current sourceType.
        /// </summary>
        public override void DeletePeriod(string source, int year)
        {
            MySql.Data.MySqlClient.MySqlCommand cmd = DB.mysqlCon.CreateCommand();

            List<string> allLocations = this.GetLocationsBySource(source);

            foreach (string loc in allLocations)
            {
                uint loc_id = this.GetLocID(loc, source);
                cmd.CommandText = "DELETE FROM `ET` WHERE `location id` = " + loc_id + " AND year(theDate) = " + year;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "DELETE FROM `Location Weather` WHERE `location id` = " + loc_id + " AND year(theDate) = " + year;
                cmd.ExecuteNonQuery();
            }
        }

        public override void UpdateET()
        {

        }

        /// <summary>
        /// For each location of the current sourceType, deletes all ET rows from the stored
        /// projected start through 2200-01-01, then removes the source's Projected Data row.
        /// </summary>
        public override void DeleteProjectedET()
        {
            MySql.Data.MySqlClient.MySqlCommand cmd = DB.mysqlCon.CreateCommand();
            cmd.CommandText = "SELECT `Projected Start` FROM `Projected Data` WHERE source=@source";
            cmd.Parameters.AddWithValue("@source", sourceType);
            object retval = cmd.ExecuteScalar();
            // No row for the source makes ExecuteScalar return null, so no ET is deleted, but the
            // delete below still runs.
            if (retval != null)
            {
                DateTime dt = (DateTime)retval;
                // Locations reloads the location list of the current sourceType when the
                // connection is open.
                foreach (string loc in this.Locations)
                {
                    // A null crop makes DeleteET remove every crop in the date range.
                    this.DeleteET(this.GetLocID(loc, sourceType), null, dt, new DateTime(2200, 1, 1));
                }
            }
            cmd.CommandText = "DELETE FROM `Projected Data` WHERE source=@source";
            cmd.ExecuteNonQuery();

        }

        /// <summary>
        /// Builds a daily TimeData of one crop's ET and flags which years had at least one
        /// non-negative value. With a location, the rows come from that location only; without one,
        /// ET is averaged over all locations for each date. Returns null when the query fails or
        /// matches nothing.
        /// </summary>
        public override IDS.TimeData LoadTimeData(string location, string source, float weight, string crop, int startYear, int endYear, out bool[] yearsPresent)
        {

            IDS.TimeData retVal = null;

            MySql.Data.MySqlClient.MySqlCommand cmd = DB.mysqlCon.CreateCommand();
            cmd.Parameters.AddWithValue("@crop", crop);
            if (!string.IsNullOrEmpty(location))
            {
                uint loc_id = this.GetLocID(location, source);
                // A start or end year of 0 or less asks for the location's whole stored range for
                // this crop; both years are then replaced by the MIN and MAX years found.
                if ((startYear <= 0) || (endYear <= 0))
                {
                    cmd.CommandText = "SELECT min(year(theDate)) as mindate, max(year(theDate)) as maxdate FROM `ET` WHERE `location id`=" + loc_id + " AND crop=@crop";

                    MySql.Data.MySqlClient.MySqlDataReader rdr = cmd.ExecuteReader();
                    // No rows give NULL years, which leave the range as asked.
                    if (rdr.Read() && !(rdr["mindate"] is DBNull))
                    {
                        // Unboxed first as Int64, the boxed type this cast requires, then narrowed
                        // to int.
                        startYear = (int)(Int64)(rdr["mindate"]);
                        endYear = (int)(Int64)(rdr["maxdate"]);
                    }
                    rdr.Close();
                }

                cmd.CommandText = "SELECT ET, theDate FROM `ET` WHERE `location id`=" + loc_id + " AND crop=@crop AND year(theDate) <= " + endYear + " AND year(theDate) >= " + startYear + " ORDER BY theDate";
            }
            else
            {
                // No location, must have crop.
                cmd.CommandText = "SELECT avg(ET) as ET, theDate FROM `ET` WHERE crop=@crop AND year(theDate) <= " + endYear + " AND year(theDate) >= " + startYear + " GROUP BY theDate ORDER BY theDate";
            }

            // One flag per year from startYear to endYear inclusive: 2000 to 2002 gives three
            // flags, and a row dated 2001-06-01 sets index 1.
            yearsPresent = new bool[(endYear - startYear) + 1];
            for (int i = 0; i <= yearsPresent.GetUpperBound(0); i++)
                yearsPresent[i] = false;


            MySql.Data.MySqlClient.MySqlDataReader reader;

            // A failing query is treated like an empty result: retVal stays null and every flag
            // false.
            try
            {
                reader = cmd.ExecuteReader();
            }
            catch (MySql.Data.MySqlClient.MySqlException)
            {
                reader = null;
            }

            if (reader != null && reader.HasRows)
            {
                retVal = new IDS.TimeData(IDS.TimeData.TimeEnum.DAILY, IDS.YearlyData.ItemAggEnum.TOTAL);
                retVal.SetPeriod(startYear, endYear);

                while (reader.Read())
                {
                    object obj = reader["ET"];
                    float val;
                    // The plain ET column arrives as float, while avg(ET) in the no-location query
                    // arrives as double; both paths end as float.
                    if (obj is float)
                    {
                        val = (float)obj;
                    }
                    else 
                    {
                        val = (float)(double)obj;
                    }
                    obj = reader["theDate"];
                    DateTime dt = (DateTime)obj;
                    // Negative values are stored without the weight and leave their year
                    // unflagged: with weight 0.5, a value 4 is stored as 2 and flags its year,
                    // while -1 is stored as -1.
                    if (val >= 0)
                    {
                        retVal[dt] = val * weight;
                        yearsPresent[dt.Year - startYear] = true;
                    }
                    else
                    {
                        retVal[dt] = val;
                    }
                }
            }
            if (reader != null)
            {
                reader.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Follows LoadTimeData but reads the effective column of Precip and needs a known
        /// location; here yearsPresent stays null whenever no rows are returned.
        /// </summary>
        public override IDS.TimeData LoadPrecip(string location, string source, float weight, int startYear, int endYear, out bool[] yearsPresent)
        {

            IDS.TimeData retVal = null;
            yearsPresent = null;
            MySql.Data.MySqlClient.MySqlDataReader reader;


            uint loc_id = this.GetLocID(location, source);
            // GetLocID already returns 0 for an empty name, so an empty or unknown location
            // returns null without querying Precip.
            if (!string.IsNullOrEmpty(location) && loc_id > 0)
            {
                MySql.Data.MySqlClient.MySqlCommand cmd = DB.mysqlCon.CreateCommand();
                if ((startYear <= 0) || (endYear <= 0))
                {
                    cmd.CommandText = "SELECT min(year(theDate)) as mindate, max(year(theDate)) as maxdate FROM `precip` WHERE `location id`=" + loc_id;

                    reader = cmd.ExecuteReader();
                    if (reader.Read() && !(reader["mindate"] is DBNull))
                    {
                        startYear = (int)(Int64)(reader["mindate"]);
                        endYear = (int)(Int64)(reader["maxdate"]);
                    }
                    reader.Close();
                }


                cmd.CommandText = "SELECT effective, theDate FROM `precip` WHERE `location id`=" + loc_id + " AND year(theDate) <= " + endYear + " AND year(theDate) >= " + startYear + " ORDER BY theDate";

                reader = cmd.ExecuteReader();
                if (reader.HasRows)
                {
                    yearsPresent = new bool[(endYear - startYear) + 1];
                    for (int i = 0; i <= yearsPresent.GetUpperBound(0); i++)
                        yearsPresent[i] = false;

                    retVal = new IDS.TimeData(IDS.TimeData.TimeEnum.DAILY, IDS.YearlyData.ItemAggEnum.TOTAL);
                    retVal.SetPeriod(startYear, endYear);

                    while (reader.Read())
                    {
                        object obj = reader["effective"];
                        float val;
                        if (obj is float)
                        {
                            val = (float)obj;
                        }
                        else 
                        {
                            val = (float)(double)obj;
                        }
                        obj = reader["theDate"];
                        DateTime dt = (DateTime)obj;
                        if (val >= 0)
                        {
                            retVal[dt] = val * weight;
                            yearsPresent[dt.Year - startYear] = true;
                        }
                        else
                        {
                            retVal[dt] = val;
                        }
                    }
                }
                reader.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Creates the location under this source when it is new, then writes through the ID
        /// overload.
        /// </summary>
        public override void StorePrecip(string location, string source, IDS.TimeData total_td, IDS.TimeData eff_td)
        {
            uint loc_id = this.CheckAddLocation(location, source);
            StorePrecip(loc_id, total_td, eff_td);
        }

        /// <summary>
        /// Builds one REPLACE INTO with a row for each day from 1 January of the start year to 31
        /// December of the end year where eff_td has data; NoData days leave existing rows
        /// untouched. It runs on DB.transCmd, which StartTransaction sets up.
        /// </summary>
        public override void StorePrecip(uint loc_id, IDS.TimeData total_td, IDS.TimeData eff_td)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // With total_td null only the effective column is written, and since REPLACE swaps in
            // a whole new row, total on those days becomes NULL, its default.
            if (total_td != null)
                sb.Append("REPLACE INTO `Precip` (`location id`, theDate, total, effective) VALUES ");
            else
                sb.Append("REPLACE INTO `Precip` (`location id`, theDate, effective) VALUES ");

            DateTime startDate;
            DateTime endDate;
            // The day span comes from total_td when given, otherwise from eff_td.
            if (total_td != null)
            {
                startDate = new DateTime(total_td.StartYear, 1, 1);
                endDate = new DateTime(total_td.EndYear, 12, 31);
            }
            else
            {
                startDate = new DateTime(eff_td.StartYear, 1, 1);
                endDate = new DateTime(eff_td.EndYear, 12, 31);
            }

            for (DateTime theDate = startDate; theDate <= endDate; theDate = theDate.AddDays(1.0))
            {
                if (eff_td[theDate] != IDS.YearlyData.NoData)
                {
                    sb.Append("(" + loc_id.ToString() + ", '" + theDate.ToString("yyyy-MM-dd") + "', ");

                    if (total_td != null)
                        sb.Append(total_td[theDate].ToString(System.Globalization.CultureInfo.InvariantCulture) + ", ");

                    sb.Append(eff_td[theDate].ToString(System.Globalization.CultureInfo.InvariantCulture) + "),");
                }
            }



            // Drops the comma after the last row tuple.
            sb.Remove(sb.Length - 1, 1);
            DB.transCmd.CommandText = sb.ToString();
            DB.transCmd.ExecuteNonQuery();


        }

        /// <summary>
        /// Counts ET rows of the location under the current sourceType; COUNT arrives boxed as
        /// long. An unknown location returns false without a query.
        /// </summary>
        public override bool LocationHasET(string loc)
        {
            uint loc_id = this.GetLocID(loc, sourceType);
            if (loc_id > 0)
            {
                MySql.Data.MySqlClient.MySqlCommand cmd = DB.mysqlCon.CreateCommand();
                cmd.CommandText = "SELECT count(ET) as cnt FROM `ET` WHERE `location id`=" + loc_id;
                object result = cmd.ExecuteScalar();
                return ((long)result > 0);
            }
            return false;
        }

        /// <summary>
        /// A startDate after DateTime.MinValue limits the delete to the inclusive date range;
        /// MinValue deletes all ET of the location. A non-empty crop narrows either form to that
        /// crop.
        /// </summary>
        public override void DeleteET(uint loc_id, string crop, DateTime startDate, DateTime endDate)
        {
            MySql.Data.MySqlClient.MySqlCommand cmd = DB.mysqlCon.CreateCommand();
            if (startDate > DateTime.MinValue)
            {
                cmd.CommandText = "DELETE FROM `ET` WHERE `location id`=" + loc_id + " AND theDate >= '" + startDate.ToString("yyyy-MM-dd") + "' AND theDate <= '" + endDate.ToString("yyyy-MM-dd") + "'";
            }
            else
            {
                cmd.CommandText = "DELETE FROM `ET` WHERE `location id`=" + loc_id;
            }

            if (!string.IsNullOrEmpty(crop))
            {
                cmd.CommandText += " AND crop=@crop";
                cmd.Parameters.AddWithValue("@crop", crop);
            }

            cmd.ExecuteNonQuery();
        }

        protected void AddET(uint id, string source, string crop, DateTime dt, float ET)
        {
            // Manipulation commands are transacted.
            DB.transCmd.Parameters.Clear();
            DB.transCmd.Parameters.AddWithValue("@crop", crop);
            // The ET value is written with the invariant culture's decimal point.
            DB.transCmd.CommandText = "REPLACE INTO `ET` (`location id`, crop, theDate, ET) VALUES (" + id + ", @crop, '" + dt.ToString("yyyy-MM-dd") + "', " + ET.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")";
            DB.transCmd.ExecuteNonQuery();
        }

        public override void AddET(uint id, string[] crop, DateTime[] dt, float[] ET)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("REPLACE INTO `ET` (`location id`, crop, theDate, ET) VALUES ");
            if (crop.GetLength(0) > 0)
            {
                DB.transCmd.Parameters.Clear();
                // A single crop applies to every date.
                for (int i = 0; i < dt.GetLength(0); i++)
                {
                    sb.Append("(" + id + ", @crop" + i + ", '" + dt[i].ToString("yyyy-MM-dd") + "', " + ET[i].ToString(System.Globalization.CultureInfo.InvariantCulture) + "),");
                    DB.transCmd.Parameters.AddWithValue("@crop" + i, crop.GetLength(0) == 1 ? crop[0] : crop[i]);
                }
                sb.Remove(sb.Length - 1, 1);
                DB.transCmd.CommandText = sb.ToString();
                DB.transCmd.ExecuteNonQuery();
            }


        }


        /// <summary>
        /// Returns the location table ID for a name and source, or 0 when nothing matches or loc is
        /// empty. If the exact name is missing, one retry toggles a single leading zero: 0123
        /// retries as 123, and 123 retries as 0123.
        /// </summary>
        public override UInt32 GetLocID(string loc, string source)
        {
            UInt32 retVal = 0;
            if (!string.IsNullOrEmpty(loc))
            {
                MySql.Data.MySqlClient.MySqlCommand cmd = DB.mysqlCon.CreateCommand();
                cmd.Parameters.AddWithValue("@source", source);
                cmd.Parameters.AddWithValue("@loc", loc);
                cmd.CommandText = "SELECT id FROM location WHERE source=@source AND location=@loc";
                MySql.Data.MySqlClient.MySqlDataReader reader = cmd.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    object id = reader["id"];
                    // Unboxed as UInt32 to match the unsigned ID column.
                    retVal = (UInt32)id;
                    reader.Close();
                }
                else
                {
                    // A location may have been stored with or without a leading zero.
                    reader.Close();
                    if (loc[0] == '0')
                    {
                        cmd.Parameters["@loc"].Value = loc.Substring(1, loc.Length - 1);
                        cmd.CommandText = "SELECT id FROM location WHERE source=@source AND location=@loc";
                        reader = cmd.ExecuteReader();
                        if (reader.HasRows)
                        {
                            reader.Read();
                            object id = reader["id"];
                            retVal = (UInt32)id;

                        }
                        reader.Close();
                    }
                    else
                    {
                        cmd.Parameters["@loc"].Value = "0" + loc;
                        cmd.CommandText = "SELECT id FROM location WHERE source=@source AND location=@loc";
                        reader = cmd.ExecuteReader();
                        if (reader.HasRows)
                        {
                            reader.Read();
                            object id = reader["id"];
                            retVal = (UInt32)id;

                        }
                        reader.Close();
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Inserts only when GetLocID finds no row, then looks the name up again to get the new ID.
        /// Because GetLocID also matches the leading-zero variant, 0123 is not inserted when 123
        /// exists for that source; the ID of 123 is returned.
        /// </summary>
        public override UInt32 CheckAddLocation(string loc, string source)
        {
            UInt32 retVal = this.GetLocID(loc, source);
            if (retVal == 0)
            {
                MySql.Data.MySqlClient.MySqlCommand cmd = DB.mysqlCon.CreateCommand();
                cmd.CommandText = "INSERT INTO location (location, source) VALUES (@loc, @source)";
                cmd.Parameters.AddWithValue("@loc", loc);
                cmd.Parameters.AddWithValue("@source", source);
                cmd.ExecuteNonQuery();
            }

            return this.GetLocID(loc, source);
        }

        /// <summary>
        /// Adds a row linking the location to a station for a year, dated 1 January of that year;
        /// calling again for the same year adds another row.
        /// </summary>
        public override void AddWeatherInfo(uint loc_id, string station_name, string station_name_long, int year)
        {
            MySql.Data.MySqlClient.MySqlCommand cmd = DB.mysqlCon.CreateCommand();
            cmd.CommandText = "INSERT INTO `location weather` (`location id`, station_id, station, theDate) VALUES (" + loc_id.ToString() + ", @station_id, @station, '" + year.ToString() + "-01-01')";
            cmd.Parameters.AddWithValue("@station_id", station_name);
            cmd.Parameters.AddWithValue("@station", station_name_long);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Fills a new dictionary, keyed by date, with the crop's ET for the location over the
        /// inclusive year range.
        /// </summary>
        protected override void GetET(uint loc_id, string crop, int startyear, int endyear, out Dictionary<DateTime, float> ET_dict)
        {
            ET_dict = new Dictionary<DateTime, float>();
            MySql.Data.MySqlClient.MySqlCommand cmd = DB.mysqlCon.CreateCommand();
            cmd.Parameters.AddWithValue("@crop", crop);
            cmd.CommandText = "SELECT ET, theDate FROM `ET` WHERE `location id` = " + loc_id + " AND crop=@crop AND YEAR(theDate) >= " + startyear + " AND YEAR(theDate) <= " + endyear + " ORDER BY theDate";
            MySql.Data.MySqlClient.MySqlDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                object obj = reader["theDate"];
                DateTime dt = (DateTime)obj;
                obj = reader["ET"];
                // Unlike LoadTimeData, the value is unboxed only as float.
                float val = (float)obj;


                ET_dict[dt] = val;

            }
            reader.Close();
        }

        /// <summary>
        /// Creates a fresh transCmd for AddET, StorePrecip and EndTransaction and write-locks ET,
        /// Precip and location. While LOCK TABLES is held, MySQL lets this connection use only the
        /// locked tables, so work done before EndTransaction should stay on those three.
        /// </summary>
        public override void StartTransaction()
        {
            // ET Toolbox uses LOCK TABLES to manage transactions while SOURCE uses the begin / commit transaction code.  The latter was
            // fast in the source development environment but slow enough to not be used in ET Toolbox.
            DB.transCmd = DB.mysqlCon.CreateCommand();
            DB.transCmd.CommandText = "LOCK TABLES `ET` WRITE, `Precip` WRITE, `LOCATION` WRITE";
            DB.transCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Reuses the transCmd created by StartTransaction; UNLOCK TABLES releases every table lock
        /// the connection holds.
        /// </summary>
        public override void EndTransaction()
        {
            DB.transCmd.CommandText = "UNLOCK TABLES";
            DB.transCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Deletes only the row for this source; cascading foreign keys then remove that location's
        /// ET, Precip, Location Info and Location Weather rows.
        /// </summary>
        public override void DeleteLocation(string source, string location)
        {
            MySql.Data.MySqlClient.MySqlCommand cmd = DB.mysqlCon.CreateCommand();
            // Locations may exist in both source 1 and 2.  Do not delete the entire well.
            cmd.CommandText = "DELETE FROM location WHERE location=@location AND source=@source";
            cmd.Parameters.AddWithValue("@location", location);
            cmd.Parameters.AddWithValue("@source", source);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Deletes each location of the source in turn; GetLocationsBySource also makes source the
        /// current sourceType.
        /// </summary>
        public override void DeleteSource(string source)
        {
            List<string> locList = GetLocationsBySource(source);
            foreach (string location in locList)
            {
                DeleteLocation(source, location);
            }
        }

        /// <summary>
        /// Looks the location up only under the fixed ET Toolbox source, not sourceType, and
        /// returns the station of the first Location Weather row for that year, or null.
        /// </summary>
        public override string GetWeatherStationForLocation(string loc, int iyear)
        {
            string ret = null;
            uint loc_id = this.GetLocID(loc, "ET Toolbox");
            if (loc_id > 0)
            {
                MySql.Data.MySqlClient.MySqlCommand cmd = DB.mysqlCon.CreateCommand();
                cmd.CommandText = "SELECT station FROM `Location Weather` WHERE `location id` = " + loc_id + " AND YEAR(theDate) = " + iyear;
                MySql.Data.MySqlClient.MySqlDataReader rdr = cmd.ExecuteReader();
                if (rdr.Read())
                {
                    ret = (string)rdr["station"];
                }
                rdr.Close();
            }
            return ret;
        }

        // This only works for ET Toolbox data.
        public override void SetPeriod(int startYear, int endYear)
        {
            // Narrows stored ET of all locations to startYear through endYear, compared with the
            // whole-table range from GetHistoricalPOR. With history 1990 to 2010, SetPeriod(1995,
            // 2005) first runs the delete of years before 1995, then deletes years after 2005 and
            // calls DeleteProjectedET.
            DateTime? histStartDate;
            DateTime? histEndDate;
            GetHistoricalPOR(out histStartDate, out histEndDate);
            DateTime? projStartDate;
            DateTime? projEndDate;
            GetProjectedPOR(out projStartDate, out projEndDate);

            MySql.Data.MySqlClient.MySqlCommand cmd = DB.mysqlCon.CreateCommand();
            if (startYear > histStartDate.Value.Year)
            {
                cmd.CommandText = "DELETE FROM ET WHERE year(theDate) < " + startYear;
            }
            if (endYear < histEndDate.Value.Year)
            {
                // Runs the start-year delete before the text is replaced.
                if (cmd.CommandText.Length > 0)
                    cmd.ExecuteNonQuery();
                cmd.CommandText = "DELETE FROM ET WHERE year(theDate) > " + endYear;
                // Narrowing the end also removes the current sourceType's projected ET, from its
                // stored projected start onward, before the after-endYear delete runs.
                this.DeleteProjectedET();
            }
            if (projEndDate.HasValue)
            {
                if (endYear < projEndDate.Value.Year)
                {
                    this.DeleteProjectedET();
                }
            }
            // Runs the last prepared delete; when only the start narrowed, this is the
            // before-startYear delete.
            if (cmd.CommandText.Length > 0)
                cmd.ExecuteNonQuery();
        }

        // This only works for ET Toolbox data.
        public override void SetPeriod(string loc_name, int startYear, int endYear)
        {
            // Same narrowing limited to one location's ID, looked up under the fixed ET Toolbox
            // source; an unknown name changes nothing. Unlike the all-locations overload,
            // narrowing the end here does not call DeleteProjectedET; only the projected-end check
            // can.
            UInt32 loc_id = this.GetLocID(loc_name, "ET Toolbox");
            if (loc_id > 0)
            {
                DateTime? histStartDate;
                DateTime? histEndDate;
                // The comparison years come from the whole ET table, not from this location alone.
                GetHistoricalPOR(out histStartDate, out histEndDate);
                DateTime? projStartDate;
                DateTime? projEndDate;
                GetProjectedPOR(out projStartDate, out projEndDate);

                MySql.Data.MySqlClient.MySqlCommand cmd = DB.mysqlCon.CreateCommand();
                if (startYear > histStartDate.Value.Year)
                {
                    cmd.CommandText = "DELETE FROM ET WHERE `location id` = " + loc_id + " AND year(theDate) < " + startYear;
                }
                if (endYear < histEndDate.Value.Year)
                {
                    // Runs the start-year delete before the text is replaced.
                    if (cmd.CommandText.Length > 0)
                        cmd.ExecuteNonQuery();
                    cmd.CommandText = "DELETE FROM ET WHERE `location id` = " + loc_id + " AND year(theDate) > " + endYear;
                }
                if (projEndDate.HasValue)
                {
                    if (endYear < projEndDate.Value.Year)
                    {
                        this.DeleteProjectedET();
                    }
                }
                if (cmd.CommandText.Length > 0)
                    cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs after deserialization completes and opens the database again through DB, so the
        /// restored instance can run its queries.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            DB.Open();
        }
    }
}

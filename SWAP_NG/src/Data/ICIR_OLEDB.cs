/*
 * Stores and reads crop evapotranspiration (ET), precipitation, location and weather-station data
 * in an Access-style database through OLE DB, and implements the ICIR interface for it. Location
 * rows are keyed by an autoincrement ID. The ET, Precip, Location Info and Location Weather tables
 * reference that ID with cascading deletes, and Projected Data holds one projected start date per
 * source. Most methods resolve a location name to its ID with GetLocID and then query or change
 * rows for that ID. All of them share one command object from getDBCommand. Several calls also set
 * the shared sourceType, which later calls without a source argument then use.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Globalization;
using IDS;
namespace SWAP_NG.Data
{
    /// <summary>
    /// Component interface class between the database structure and the user interface. 
    /// </summary>
    [Serializable]
    public class CIR_DB_OLEDB :  ICIR
    {
        #region Constructors
        /// <summary>
        /// Only the connection wrapper is created here; nothing is opened, so IsOpen checks in the
        /// methods below decide whether they touch the database.
        /// </summary>
        public CIR_DB_OLEDB()
        {
            db = new IOLEDB();
        }
        /// <summary>
        /// Casts the inherited db field back to IOLEDB so the connection, its open state and the
        /// shared command can be reached.
        /// </summary>
        public IOLEDB OLEDB
        {
            get
            {
                return (IOLEDB)db;
            }
        }
        #endregion

        /// <summary>
        /// Returns true only when both a Location and an ET table exist; a closed connection counts
        /// as both missing.
        /// </summary>
        public override bool IsOK()
        {
            bool etMissing = true;
            bool locMissing = true;
            if (OLEDB.IsOpen())
            {
                // The restriction array filters the OLE DB tables schema rowset to user tables
                // only. Its third column (index 2) is TABLE_NAME.
                DataTable schema = OLEDB.accessCon.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                for (int i = 0; i < schema.Rows.Count; i++)
                {
                    string s = schema.Rows[i].ItemArray[2].ToString();
                    // Table names are compared in lower case, so "LOCATION" or "Et" also count as
                    // present.
                    if (s.ToLower() == "location")
                        locMissing = false;
                    if (s.ToLower() == "et")
                        etMissing = false;
                }
            }
            return !locMissing && !etMissing;
        }

        #region ICIR Members
        public override void RefreshLocationsAndCrops()
        {
        }

        public override void UpdateET()
        {
        }

        /// <summary>
        /// Each table is built in its own try block, and database or invalid-operation errors are
        /// swallowed. If a CREATE fails, for instance because the table already exists, the
        /// constraints and indexes after it in that block are skipped and the next table is still
        /// tried. Location must come first because the other tables add foreign keys to
        /// Location(ID).
        /// </summary>
        public override void CreateTables()
        {
            OleDbCommand cmd = getDBCommand();
            cmd.CommandText = "Create Table Location (Location varchar(40), Source varchar(20), ID AUTOINCREMENT PRIMARY KEY)";
            try
            {
                cmd.ExecuteNonQuery();
                // Each location name may appear once per source; CheckAddLocation relies on this
                // pair being unique.
                cmd.CommandText = "ALTER TABLE [Location] ADD CONSTRAINT loc_uni UNIQUE (Location, Source)";
                cmd.ExecuteNonQuery();
            }
            catch (OleDbException) { }
            catch (InvalidOperationException) { }

            cmd.CommandText = "Create Table [ET] (ID AUTOINCREMENT PRIMARY KEY, Crop varchar(30), [Location id] int, theDate Date, ET single)";
            try
            {
                cmd.ExecuteNonQuery();
                // ON DELETE CASCADE makes DeleteLocation and ResetDB remove a location's ET rows
                // along with it.
                cmd.CommandText = "ALTER TABLE [ET] ADD CONSTRAINT con1 FOREIGN KEY ([Location id]) REFERENCES Location (ID) ON DELETE CASCADE";
                cmd.ExecuteNonQuery();
                // Only one ET value may exist per location, date and crop, so AddET deletes the
                // range it is about to write before inserting.
                cmd.CommandText = "ALTER TABLE [ET] ADD CONSTRAINT uni UNIQUE ([Location id], theDate, Crop)";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "CREATE INDEX et_date_idx ON [ET] (theDate);";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "CREATE INDEX et_crop_idx ON [ET] (Crop);";
                cmd.ExecuteNonQuery();
            }
            catch (OleDbException) { }
            catch (InvalidOperationException) { }

            cmd.CommandText = "Create Table [Precip] (ID AUTOINCREMENT PRIMARY KEY, [Location id] int, theDate Date, total single, effective single)";
            try
            {
                cmd.ExecuteNonQuery();
                cmd.CommandText = "ALTER TABLE [Precip] ADD CONSTRAINT con_precip FOREIGN KEY ([Location id]) REFERENCES Location (ID) ON DELETE CASCADE";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "ALTER TABLE [Precip] ADD CONSTRAINT uni_precip UNIQUE ([Location id], theDate)";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "CREATE INDEX precip_date_idx ON [Precip] (theDate);";
                cmd.ExecuteNonQuery();
            }
            catch (OleDbException) { }
            catch (InvalidOperationException) { }

            cmd.CommandText = "Create Table [Location Info] (ID AUTOINCREMENT PRIMARY KEY, Crop varchar(30), [Location id] int, theDate Date, acres single)";
            try
            {
                cmd.ExecuteNonQuery();
                cmd.CommandText = "ALTER TABLE [Location Info] ADD CONSTRAINT loc_info_con FOREIGN KEY ([Location id]) REFERENCES Location (ID) ON DELETE CASCADE";
                cmd.ExecuteNonQuery();
            }
            catch (OleDbException) { }
            catch (InvalidOperationException) { }

            cmd.CommandText = "Create Table [Location Weather] (ID AUTOINCREMENT PRIMARY KEY, station_id varchar(4), station varchar(50), [Location id] int, theDate Date)";
            try
            {
                cmd.ExecuteNonQuery();
                cmd.CommandText = "ALTER TABLE [Location Weather] ADD CONSTRAINT loc_weather_con FOREIGN KEY ([Location id]) REFERENCES Location (ID) ON DELETE CASCADE";
                cmd.ExecuteNonQuery();
            }
            catch (OleDbException) { }
            catch (InvalidOperationException) { }

            // This table has no key or unique constraint. SetProjectedPOR deletes before inserting
            // so each source keeps at most one row.
            cmd.CommandText = "Create Table [Projected Data] (Source varchar(20), [Projected Start] Date)";
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (OleDbException) { }
            catch (InvalidOperationException) { }
        }

        public override System.DateTime StartDate
        {
            get
            {
                // DateTime.MinValue marks "not yet read". If the ET table is empty the value stays
                // MinValue, so the query runs again on the next access.
                if (startDate == DateTime.MinValue)
                {
                    if (OLEDB.IsOpen())
                    {
                        OleDbCommand cmd = getDBCommand();
                        cmd.CommandText = "SELECT min(theDate) FROM [ET]";
                        object oStart = cmd.ExecuteScalar();
                        if (oStart != null && !(oStart is System.DBNull))
                        {
                            startDate = (DateTime)oStart;
                        }
                        else
                            startDate = DateTime.MinValue;
                    }
                }
                return startDate;
            }
        }

        public override System.DateTime EndDate
        {
            get
            {
                // Cached the same way as StartDate; MinValue means unread or no ET rows.
                if (endDate == DateTime.MinValue)
                {
                    if (OLEDB.IsOpen())
                    {
                        OleDbCommand cmd = getDBCommand();
                        cmd.CommandText = "SELECT max(theDate) FROM [ET]";
                        object oEnd = cmd.ExecuteScalar();
                        if (oEnd != null && !(oEnd is System.DBNull))
                            endDate = (DateTime)oEnd;
                        else
                            endDate = DateTime.MinValue;
                    }
                }
                return endDate;
            }
        }

        public override List<string> Locations
        {
            get
            {
                // Reuses the source most recently set by GetLocationsBySource, GetCrops or another
                // call that assigns sourceType.
                return GetLocationsBySource(sourceType);
            }
        }

        /// <summary>
        /// Clears and refills the shared locList and returns that same instance, so a list a caller
        /// holds from an earlier call changes too. When the connection is closed, neither the list
        /// nor sourceType is touched and the previous list is returned.
        /// </summary>
        public override List<string> GetLocationsBySource(string source)
        {
            if (OLEDB.IsOpen())
            {
                sourceType = source;
                locList.Clear();
                OleDbCommand cmd = getDBCommand();
                // Single quotes in the source are doubled by EscapeSql so the value stays inside
                // the string literal.
                cmd.CommandText = "SELECT DISTINCT location FROM location WHERE source='" + EscapeSql(source) + "'";
                using (OleDbDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        object o = dr[0];
                        locList.Add((string)o);
                    }
                    dr.Close();
                }
            }
            return locList;
        }

        /// <summary>
        /// Returns 0 when no matching location exists. If the exact name is not found, one leading
        /// zero is toggled and the lookup is retried. For example, "07" is retried as "7", and "7"
        /// is retried as "07".
        /// </summary>
        public override uint GetLocID(string loc, string source)
        {
            uint id = 0;
            OleDbCommand cmd = getDBCommand();
            cmd.CommandText = "SELECT id FROM location WHERE source='" + EscapeSql(source) + "' AND location='" + EscapeSql(loc) + "'";
            OleDbDataReader dr = cmd.ExecuteReader();
            if (dr.HasRows)
            {
                dr.Read();
                object o = dr["id"];
                dr.Close();
                // The AUTOINCREMENT column comes back as a boxed int and must be unboxed as int
                // before it is converted to uint.
                id = (uint)(int)o;
            }
            else
            {
                dr.Close();
                // A single retry only: "007" becomes "07" and no further zeros are stripped.
                if (loc[0] == '0')
                {
                    cmd.CommandText = "SELECT id FROM location WHERE source='" + EscapeSql(source) + "' AND location='" + EscapeSql(loc.Substring(1, loc.Length - 1)) + "'";
                    dr = cmd.ExecuteReader();
                    if (dr.HasRows)
                    {
                        dr.Read();
                        object o = dr["id"];
                        id = (uint)(int)o;
                    }
                    dr.Close();
                }
                else
                {
                    cmd.CommandText = "SELECT id FROM location WHERE source='" + EscapeSql(source) + "' AND location='0" + EscapeSql(loc) + "'";
                    dr = cmd.ExecuteReader();
                    if (dr.HasRows)
                    {
                        dr.Read();
                        object o = dr["id"];
                        id = (uint)(int)o;
                    }
                    dr.Close();
                }
            }
            return id;
        }

        /// <summary>
        /// The location is looked up under the current sourceType. Rows whose ET is null are not
        /// counted by count(ET).
        /// </summary>
        public override bool LocationHasET(string loc)
        {
            uint id = GetLocID(loc, sourceType);
            if (id > 0)
            {
                if (OLEDB.IsOpen())
                {
                    OleDbCommand cmd = getDBCommand();
                    cmd.CommandText = "SELECT count(ET) as cnt FROM [ET] WHERE [location id]=" + id;
                    object o = cmd.ExecuteScalar();
                    return (int)o > 0 ? true : false;
                }
            }
            return false;
        }

        /// <summary>
        /// The source list is read only while it is empty. Once filled, sources added later are not
        /// picked up here. It is sorted by the ORDER BY clause.
        /// </summary>
        public override List<string> Sources
        {
            get
            {
                if (sourceList.Count == 0)
                {
                    if (OLEDB.IsOpen())
                    {
                        sourceList.Clear();
                        OleDbCommand cmd = getDBCommand();
                        cmd.CommandText = "SELECT DISTINCT source FROM location ORDER BY source";
                        OleDbDataReader dr = cmd.ExecuteReader();
                        while (dr.Read())
                        {
                            string s = (string)dr["source"];
                            sourceList.Add(s);
                        }
                        dr.Close();
                    }
                }
                return sourceList;
            }
        }

        /// <summary>
        /// An empty location means every crop in the ET table, regardless of location or source.
        /// </summary>
        public override List<string> GetCrops()
        {
            return GetCrops("");
        }

        public override List<string> GetCrops(string location)
        {
            return GetCrops(sourceType, location);
        }

        /// <summary>
        /// Also records the source and location as the current selection. If the location is not
        /// found, its ID is 0 and the query returns no crops. When the connection is closed or the
        /// tables are missing, the previous cropList is returned unchanged.
        /// </summary>
        public override List<string> GetCrops(string source, string location)
        {
            if (OLEDB.IsOpen() && IsOK())
            {
                cropList.Clear();
                sourceType = source;
                locationType = location;
                OleDbCommand cmd = getDBCommand();
                if (location.Length == 0)
                {
                    cmd.CommandText = "SELECT DISTINCT crop FROM [ET] ORDER BY crop";
                }
                else
                {
                    uint loc_id = GetLocID(location, source);
                    cmd.CommandText = "SELECT DISTINCT crop FROM [ET] WHERE [location id]=" + loc_id.ToString() + " ORDER BY crop";
                }
                OleDbDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    try
                    {
                        // The reader throws IndexOutOfRangeException when no "crop" column exists.
                        // The loop then reports it and stops, keeping the crops read so far.
                        cropList.Add((string)dr["crop"]);
                    }
                    catch (IndexOutOfRangeException e)
                    {
                        MessageBox.Show("Error in GetCrops: " + e.Message, "Could not load crops", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    }
                }
                dr.Close();
            }
            return cropList;
        }

        /// <summary>
        /// The historical range spans all ET rows of every source and is cached in startDateHist
        /// and endDateHist after the first non-empty read. The projected start of the current
        /// source is looked up on every call.
        /// </summary>
        public override void GetHistoricalPOR(out DateTime? theStartDate, out DateTime? theEndDate)
        {
            OleDbCommand cmd = getDBCommand();
            if (startDateHist == DateTime.MinValue)
            {
                cmd.CommandText = "SELECT min(theDate) as minDate, max(theDate) as maxDate FROM [ET]";
                OleDbDataReader dr = cmd.ExecuteReader();
                if (dr.Read() && !(dr["minDate"] is System.DBNull))
                {
                    startDateHist = (DateTime)dr["minDate"];
                    endDateHist = (DateTime)dr["maxDate"];
                }
                dr.Close();
            }
            theStartDate = startDateHist;
            theEndDate = endDateHist;

            // OLE DB binds "?" placeholders by position, so the parameter name "@source" is not
            // matched against the text.
            cmd.CommandText = "SELECT [Projected Start] FROM [Projected Data] WHERE source=?";
            cmd.Parameters.AddWithValue("@source", sourceType);
            object o = cmd.ExecuteScalar();
            // Parameters are cleared because the command object is shared, and a later query would
            // otherwise send this value along with it.
            cmd.Parameters.Clear();
            // The source's projected period cuts the historical end to the day before it starts. For
            // example, a Projected Start of 2021-01-01 gives a historical end of 2020-12-31. A DBNull
            // value would fail the cast.
            if (o != null)
            {
                DateTime projStart = (DateTime)o;
                theEndDate = projStart.AddDays(-1);
            }
        }

        /// <summary>
        /// Both outputs stay null when the current source has no Projected Data row. Otherwise both
        /// are set to the projected start date.
        /// </summary>
        public override void GetProjectedPOR(out DateTime? theStartDate, out DateTime? theEndDate)
        {
            theEndDate = null;
            theStartDate = null;
            OLEDB.Open();
            OleDbCommand cmd = getDBCommand();
            cmd.CommandText = "SELECT [Projected Start] FROM [Projected Data] WHERE source=?";
            cmd.Parameters.AddWithValue("@source", sourceType);
            object o = cmd.ExecuteScalar();
            cmd.Parameters.Clear();
            if (o != null)
            {
                DateTime projStart = (DateTime)o;
                theStartDate = projStart;
                theEndDate = projStart;
            }
        }

        /// <summary>
        /// Both outputs default to DateTime's zero value (0001-01-01) when the location is not
        /// found under the current source or has no ET rows.
        /// </summary>
        public override void GetPOR(string loc, out DateTime startDate, out DateTime endDate)
        {
            startDate = new DateTime();
            endDate = new DateTime();
            uint loc_id = GetLocID(loc, sourceType);
            if (loc_id > 0)
            {
                OleDbCommand cmd = getDBCommand();
                cmd.CommandText = "SELECT min(theDate) as minDate, max(theDate) as maxDate FROM [ET] WHERE [location id] = " + loc_id;
                OleDbDataReader dr = cmd.ExecuteReader();
                if (dr.Read() && !(dr["minDate"] is System.DBNull))
                {
                    startDate = (DateTime)dr["minDate"];
                    endDate = (DateTime)dr["maxDate"];
                }
                dr.Close();
            }
        }

        /// <summary>
        /// Deletes ET from the database for all dates between start and end dates inclusive.
        /// </summary>
        public override void DeleteET(uint loc_id, string crop, DateTime startDate, DateTime endDate)
        {
            OleDbCommand cmd = getDBCommand();
            // A startDate of MinValue means every date for the location is deleted and endDate is
            // ignored. Dates are written as #yyyy-MM-dd# Access date literals. For example,
            // 2020-03-01 through 2020-03-31 covers both end days.
            if (startDate > DateTime.MinValue)
                cmd.CommandText = "DELETE FROM [ET] WHERE [location id]=" + loc_id.ToString() + " AND theDate >= #" + startDate.ToString("yyyy-MM-dd") + "# AND theDate <= #" + endDate.ToString("yyyy-MM-dd") + "#";
            else
                cmd.CommandText = "DELETE FROM [ET] WHERE [location id]=" + loc_id.ToString();
            // A null or empty crop leaves the delete applying to every crop at the location.
            if (!string.IsNullOrEmpty(crop))
                cmd.CommandText += " AND crop='" + EscapeSql(crop) + "'";
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// The rows written replace existing ones: for each distinct crop, the span from dt[0] to
        /// the last dt element is deleted first, which keeps the location/date/crop unique
        /// constraint from rejecting inserts. That span comes from the first and last elements
        /// only, so dt is expected in ascending order.
        /// </summary>
        public override void AddET(uint loc, string[] crops, DateTime[] dt, float[] ET)
        {
            if (dt.GetLength(0) > 0)
            {
                List<string> delCrops = new List<string>();
                // delCrops ensures each crop's range is deleted once, even when crops repeats a
                // name for every date.
                foreach (string crop in crops)
                    if (delCrops.IndexOf(crop) < 0)
                    {
                        DeleteET(loc, crop, dt[0], dt[dt.GetLength(0) - 1]);
                        delCrops.Add(crop);
                    }
            }
            if (crops.GetLength(0) > 0)
            {
                OleDbCommand cmd = getDBCommand();
                for (int i = 0; i < dt.GetLength(0); i++)
                {
                    // A one-element crops array applies that crop to every date. Otherwise
                    // crops[i] pairs with dt[i] and ET[i].
                    string crop = (crops.GetLength(0) == 1) ? crops[0] : crops[i];
                    cmd.CommandText = "INSERT INTO [ET] ([location id], crop, theDate, ET) VALUES ";
                    // The invariant culture keeps a '.' decimal separator regardless of the
                    // machine's regional settings, e.g. 4.25 rather than 4,25.
                    cmd.CommandText += "(" + loc.ToString() + ", '" + EscapeSql(crop) + "', '" + dt[i].ToString("yyyy-MM-dd") + "', " + ET[i].ToString(CultureInfo.InvariantCulture) + ");";
                    int numRows = cmd.ExecuteNonQuery();
                    if (numRows == 0)
                        throw new Exception("Failed to add record.");
                }
            }
        }

        /// <summary>
        /// Inserts the location only when GetLocID finds none, including its leading-zero variant,
        /// then reads the ID back because the autoincrement value is assigned by the database.
        /// </summary>
        public override uint CheckAddLocation(string loc, string source)
        {
            uint loc_id = GetLocID(loc, source);
            if (loc_id == 0)
            {
                OleDbCommand cmd = getDBCommand();
                cmd.CommandText = "INSERT INTO location (location, source) VALUES ('" + EscapeSql(loc) + "', '" + EscapeSql(source) + "')";
                cmd.ExecuteNonQuery();
            }
            return GetLocID(loc, source);
        }

        public override void AddWeatherInfo(uint loc_id, string station_name, string station_name_long, int year)
        {
            OleDbCommand cmd = getDBCommand();
            // The year is stored as January 1 of that year, and DeletePeriod and
            // GetWeatherStationForLocation match on year(theDate). The long station name is a
            // double-quoted literal, so its double quotes are doubled instead of single quotes.
            cmd.CommandText = "INSERT INTO [location weather] ([location id], station_id, station, theDate) VALUES (" + loc_id.ToString() + ", '" + EscapeSql(station_name) + "', \"" + EscapeSqlDoubleQuoted(station_name_long) + "\", '" + year.ToString() + "-01-01')";
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Deletes ET between Projected Start and 1/1/2200
        /// </summary>
        public override void DeleteProjectedET()
        {
            // The projected start is read for the current sourceType only. Without a row, no ET is
            // deleted, but the DELETE on Projected Data below still runs.
            OleDbCommand cmd = getDBCommand();
            cmd.CommandText = "SELECT [Projected Start] FROM [Projected Data] WHERE source=?";
            cmd.Parameters.AddWithValue("@source", sourceType);
            object o = cmd.ExecuteScalar();
            cmd.Parameters.Clear();
            if (o != null)
            {
                DateTime projStart = (DateTime)o;
                foreach (string loc_name in Locations)
                {
                    // A null crop deletes every crop's ET from the projected start through
                    // 2200-01-01 for each location of the source.
                    DeleteET(GetLocID(loc_name, sourceType), null, projStart, new DateTime(2200, 1, 1));
                }
            }
            cmd.CommandText = "DELETE FROM [Projected Data] WHERE source='" + EscapeSql(sourceType) + "'";
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Delete-then-insert replaces the current source's projected start, so at most one row per
        /// source exists after this call.
        /// </summary>
        public override void SetProjectedPOR(System.DateTime projstart)
        {
            OleDbCommand cmd = getDBCommand();
            cmd.CommandText = "DELETE FROM [Projected Data] WHERE source='" + EscapeSql(sourceType) + "'";
            cmd.ExecuteNonQuery();

            cmd.CommandText = "INSERT INTO [Projected Data] (source, [Projected Start]) VALUES ('" + EscapeSql(sourceType) + "', #" + projstart.ToString("yyyy-MM-dd") + "#)";
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Deletes ET from the database for the requested year.
        /// </summary>
        public override void DeletePeriod(string source, int year)
        {
            OleDbCommand cmd = getDBCommand();
            // GetLocationsBySource also makes this source the current sourceType.
            List<string> locations = GetLocationsBySource(source);
            foreach (string loc in locations)
            {
                uint loc_id = GetLocID(loc, source);
                cmd.CommandText = "DELETE FROM [ET] WHERE [location id] = " + loc_id + " AND year(theDate) = " + year;
                cmd.ExecuteNonQuery();
                // Weather rows are stored as January 1 of their year (see AddWeatherInfo), so the
                // year match removes that year's station entry.
                cmd.CommandText = "DELETE FROM [Location Weather] WHERE [location id] = " + loc_id + " AND year(theDate) = " + year;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns null when no rows match. An empty location gives the average ET per date over
        /// all locations and sources for the crop. Non-positive years are replaced by the crop's
        /// first and last years in the data. For example, data from 2001 to 2003 makes yearsPresent
        /// three entries long, and each entry turns true once a non-negative value dated in that
        /// year is read.
        /// </summary>
        public override TimeData LoadTimeData(string location, string source, float weight, string crop, int startYear, int endYear, out bool[] yearsPresent)
        {
            OleDbCommand cmd = getDBCommand();
            if (!string.IsNullOrEmpty(location))
            {
                uint loc_id = GetLocID(location, source);
                if (startYear <= 0 || endYear <= 0)
                {
                    cmd.CommandText = "SELECT min(year(theDate)) as mindate, max(year(theDate)) as maxdate FROM [ET] WHERE [location id]=" + loc_id + " AND crop='" + EscapeSql(crop) + "'";
                    OleDbDataReader dr = cmd.ExecuteReader();
                    if (dr.Read() && !(dr["mindate"] is System.DBNull))
                    {
                        // Access year() yields a 16-bit integer, so the boxed value is unboxed as
                        // Int16.
                        startYear = (Int16)dr["mindate"];
                        endYear = (Int16)dr["maxdate"];
                    }
                    dr.Close();
                }
                cmd.CommandText = "SELECT ET, theDate FROM [ET] WHERE [location id]=" + loc_id + " AND crop='" + EscapeSql(crop) + "'";
                if (startYear > 0 && endYear > 0)
                    cmd.CommandText += " AND year(theDate) <= " + endYear + " AND year(theDate) >= " + startYear;
            }
            else  // AVG ET
            {
                if (startYear <= 0 || endYear <= 0)
                {
                    cmd.CommandText = "SELECT min(year(theDate)) as mindate, max(year(theDate)) as maxdate FROM [ET] WHERE crop='" + EscapeSql(crop) + "'";
                    OleDbDataReader dr = cmd.ExecuteReader();
                    if (dr.Read() && !(dr["mindate"] is System.DBNull))
                    {
                        startYear = (Int16)dr["mindate"];
                        endYear = (Int16)dr["maxdate"];
                    }
                    dr.Close();
                }
                cmd.CommandText = "SELECT avg(ET) as ET, theDate FROM [ET] WHERE crop='" + EscapeSql(crop) + "'";
                if (startYear > 0 && endYear > 0)
                    cmd.CommandText += " AND year(theDate) <= " + endYear + " AND year(theDate) >= " + startYear;
                cmd.CommandText += " GROUP BY theDate";
            }
            cmd.CommandText += " ORDER BY theDate";
            // If no range was found and both years are still 0, the array has a single entry.
            yearsPresent = new bool[endYear - startYear + 1];
            int j = 0;
            while (j <= yearsPresent.GetUpperBound(0))
                yearsPresent[j++] = false;
            OleDbDataReader dr1 = cmd.ExecuteReader();
            IDS.TimeData etTD = null;
            if (dr1.HasRows)
            {
                etTD = new IDS.TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.TOTAL);
                etTD.SetPeriod(startYear, endYear);
                while (dr1.Read())
                {
                    object o = dr1["ET"];
                    float fET;
                    // A plain ET column comes back as Single, while avg(ET) in the averaged query
                    // comes back as Double, so both types are handled.
                    if (o is System.Single)
                        fET = (System.Single)o;
                    else
                        fET = (float)(double)o;
                    o = dr1["theDate"];
                    DateTime theDate = (DateTime)o;
                    // Non-negative values are scaled by weight and mark their year present.
                    // Negative values are stored as read, without weight, and do not mark the
                    // year.
                    if (fET >= 0)
                    {
                        etTD[theDate] = fET * weight;
                        yearsPresent[(theDate.Year) - startYear] = true;
                    }
                    else
                        etTD[theDate] = fET;
                }
            }
            dr1.Close();
            return etTD;
        }

        /// <summary>
        /// Same flow as LoadTimeData for effective precipitation. It returns null, with
        /// yearsPresent null, when the location is empty or not found, and returns null with a
        /// filled yearsPresent array when the location has no rows in the range.
        /// </summary>
        public override TimeData LoadPrecip(string location, string source, float weight, int startYear, int endYear, out bool[] yearsPresent)
        {
            OleDbCommand cmd = getDBCommand();
            yearsPresent = null;
            if (!string.IsNullOrEmpty(location))
            {
                uint loc_id = GetLocID(location, source);
                if (loc_id > 0)
                {
                    if (startYear <= 0 || endYear <= 0)
                    {
                        cmd.CommandText = "SELECT min(year(theDate)) as mindate, max(year(theDate)) as maxdate FROM [precip] WHERE [location id]=" + loc_id;
                        OleDbDataReader dr = cmd.ExecuteReader();
                        if (dr.Read() && !(dr["mindate"] is System.DBNull))
                        {
                            startYear = (Int16)dr["mindate"];
                            endYear = (Int16)dr["maxdate"];
                        }
                        dr.Close();
                    }

                    yearsPresent = new bool[endYear - startYear + 1];
                    int j = 0;
                    while (j <= yearsPresent.GetUpperBound(0))
                        yearsPresent[j++] = false;

                    cmd.CommandText = "SELECT effective, theDate FROM [precip] WHERE [location id]=" + loc_id;
                    if (startYear > 0 && endYear > 0)
                        cmd.CommandText += " AND year(theDate) <= " + endYear + " AND year(theDate) >= " + startYear;
                    cmd.CommandText += " ORDER BY theDate";
                    OleDbDataReader dr1 = cmd.ExecuteReader();
                    IDS.TimeData precipTD = null;
                    if (dr1.HasRows)
                    {
                        precipTD = new IDS.TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.TOTAL);
                        precipTD.SetPeriod(startYear, endYear);
                        while (dr1.Read())
                        {
                            object o = dr1["effective"];
                            float effPrecip;
                            if (o is System.Single)
                                effPrecip = (System.Single)o;
                            else
                                effPrecip = (float)(double)o;
                            o = dr1["theDate"];
                            DateTime theDate = (DateTime)o;
                            if (effPrecip >= 0)
                            {
                                precipTD[theDate] = effPrecip * weight;
                                yearsPresent[(theDate.Year) - startYear] = true;
                            }
                            else
                                precipTD[theDate] = effPrecip;
                        }
                    }
                    dr1.Close();
                    return precipTD;
                }
            }
            return null;
        }

        /// <summary>
        /// Creates the location if needed so the precipitation always has a location ID to attach
        /// to.
        /// </summary>
        public override void StorePrecip(string location, string source, TimeData total_td, TimeData eff_td)
        {
            uint loc_id = CheckAddLocation(location, source);
            StorePrecip(loc_id, total_td, eff_td);
        }

        /// <summary>
        /// Replaces whole calendar years from eff_td's StartYear to EndYear, one row per day. For
        /// example, 2001 to 2002 deletes those years and inserts 730 rows. Total is written only
        /// when total_td is given. Each insert must affect a row or an exception stops the loop.
        /// </summary>
        public override void StorePrecip(uint loc_id, TimeData total_td, TimeData eff_td)
        {
            OleDbCommand cmd = getDBCommand();
            DateTime startDate = new DateTime(eff_td.StartYear, 1, 1);
            DateTime endDate = new DateTime(eff_td.EndYear, 12, 31);

            cmd.CommandText = "DELETE FROM Precip WHERE [location id] = " + loc_id + " AND year(theDate) >= " + eff_td.StartYear.ToString() + " AND year(theDate) <= " + eff_td.EndYear.ToString();
            cmd.ExecuteNonQuery();

            string sInsert = "";
            if (total_td == null)
                sInsert = "INSERT INTO [Precip] ([location id], theDate, Effective) VALUES ";
            else
                sInsert = "INSERT INTO [Precip] ([location id], theDate, Total, Effective) VALUES ";
            for (DateTime theDate = startDate; theDate <= endDate; theDate = theDate.AddDays(1))
            {
                cmd.CommandText = sInsert;
                cmd.CommandText += "(" + loc_id.ToString() + ", #" + theDate.ToString("yyyy-MM-dd") + "#, ";
                if (total_td != null)
                    cmd.CommandText += total_td[theDate].ToString(CultureInfo.InvariantCulture) + ", ";
                cmd.CommandText += eff_td[theDate].ToString(CultureInfo.InvariantCulture) + ");";
                int numRows = cmd.ExecuteNonQuery();
                if (numRows == 0)
                    throw new Exception("Failed to add record.");
            }
        }

        /// <summary>
        /// The crop's ET at the location for startyear through endyear, keyed by date.
        /// </summary>
        protected override void GetET(uint loc_id, string crop, int startyear, int endyear, out Dictionary<DateTime, float> ET_dict)
        {
            // The dictionary is created before the query, so callers get an empty one when nothing
            // matches. A repeated date keeps the last value read.
            ET_dict = new Dictionary<DateTime, float>();
            OleDbCommand cmd = getDBCommand();
            cmd.CommandText = "SELECT ET, theDate FROM [ET] WHERE [location id] = " + loc_id + " AND crop='" + EscapeSql(crop) + "' AND YEAR(theDate) >= " + startyear + " AND YEAR(theDate) <= " + endyear + " ORDER BY theDate";
            OleDbDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                object o = dr["theDate"];
                DateTime theDate = (DateTime)o;
                o = dr["ET"];
                // The direct cast expects the ET column to come back as Single.
                float fET = (float)o;
                ET_dict[theDate] = fET;
            }
            dr.Close();
        }
        /// <summary>
        /// Deletes location and all data associated with it.
        /// </summary>
        public override void DeleteLocation(string source, string location)
        {
            // The foreign keys created in CreateTables cascade this delete to the location's ET,
            // Precip, Location Info and Location Weather rows.
            OleDbCommand cmd = getDBCommand();
            cmd.CommandText = "DELETE FROM location WHERE location='" + EscapeSql(location) + "' AND source='" + EscapeSql(source) + "'";
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// GetLocationsBySource also sets sourceType to this source. The loop does not change the
        /// list it iterates over.
        /// </summary>
        public override void DeleteSource(string source)
        {
            List<string> locs = GetLocationsBySource(source);
            foreach (string loc in locs)
                DeleteLocation(source, loc);
        }

        #endregion

        /// <summary>
        /// Removes every location of the current sourceType, and through the cascades all of its
        /// data, along with its projected start row.
        /// </summary>
        public override void ResetDB()
        {
            if (OLEDB.IsOpen())
            {
                OleDbCommand cmd = getDBCommand();
                cmd.CommandText = "DELETE FROM location WHERE source='" + EscapeSql(sourceType) + "'";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "DELETE FROM [Projected Data] WHERE source='" + EscapeSql(sourceType) + "'";
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Only makes sure the shared command exists; no database transaction object is created
        /// here.
        /// </summary>
        public override void StartTransaction()
        {
            if (OLEDB.transCmd == null)
                OLEDB.transCmd = getDBCommand();
        }

        /// <summary>
        /// Dropping the shared command makes the next getDBCommand call create a new one.
        /// </summary>
        public override void EndTransaction()
        {
            OLEDB.transCmd = null;
        }

        /// <summary>
        /// Every method uses this one command object. Each query replaces CommandText, and
        /// parameterized calls clear Parameters afterwards, so state from one call does not carry
        /// into the next.
        /// </summary>
        public OleDbCommand getDBCommand()
        {
            if (OLEDB.transCmd == null)
                OLEDB.transCmd = OLEDB.accessCon.CreateCommand();
            return OLEDB.transCmd;
        }

        /// <summary>
        /// Doubles single quotes for values placed inside '...' SQL literals, e.g. O'Neil becomes
        /// O''Neil. Null is passed through as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            if (value == null)
                return null;
            return value.Replace("'", "''");
        }

        /// <summary>
        /// The double-quote counterpart, used for values placed inside "..." literals.
        /// </summary>
        private static string EscapeSqlDoubleQuoted(string value)
        {
            if (value == null)
                return null;
            return value.Replace("\"", "\"\"");
        }

        /// <summary>
        /// Always looks the location up under the source "ET Toolbox" and returns the first station
        /// stored for that year, or null when the location or the year's row is missing.
        /// </summary>
        public override string GetWeatherStationForLocation(string loc, int iyear)
        {
            uint loc_id = GetLocID(loc, "ET Toolbox");
            if (loc_id > 0)
            {
                OleDbCommand cmd = getDBCommand();
                cmd.CommandText = "SELECT station FROM [Location Weather] WHERE [location id] = " + loc_id + " AND YEAR(theDate) = " + iyear;
                OleDbDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    string station = (string)dr["station"];
                    dr.Close();
                    return station;
                }
                dr.Close();
            }
            return null;
        }

        /// <summary>
        /// Trims ET in every location and source to the given years, comparing against the
        /// historical range. Lowering the end year below the covered end, or below the projected
        /// year, also removes the current source's projected ET. coveredStart and coveredEnd always
        /// carry a value because GetHistoricalPOR assigns them from non-nullable fields.
        /// </summary>
        public override void SetPeriod(int startYear, int endYear)
        {
            OleDbCommand cmd = getDBCommand();
            DateTime? coveredStart, coveredEnd, projStart, projEnd;
            GetHistoricalPOR(out coveredStart, out coveredEnd);
            GetProjectedPOR(out projStart, out projEnd);
            // With no ET data the covered start is year 1, so any positive startYear passes and
            // the delete simply finds nothing.
            if (startYear > (coveredStart.Value.Year))
            {
                cmd.CommandText = "DELETE FROM [ET] WHERE year(theDate) < " + startYear;
                cmd.ExecuteNonQuery();
            }
            if (endYear < coveredEnd.Value.Year)
            {
                cmd.CommandText = "DELETE FROM [ET] WHERE year(theDate) > " + endYear;
                cmd.ExecuteNonQuery();
                DeleteProjectedET();
            }
            if (projEnd.HasValue)
                if (endYear < projEnd.Value.Year)
                    DeleteProjectedET();
        }

        /// <summary>
        /// Like SetPeriod(int, int) but for one "ET Toolbox" location, and it trims that location's
        /// Precip rows too. The covered years still come from all ET data, and DeleteProjectedET
        /// acts on every location of the current sourceType.
        /// </summary>
        public override void SetPeriod(string loc_name, int startYear, int endYear)
        {
            uint loc_id = GetLocID(loc_name, "ET Toolbox");
            if (loc_id > 0)
            {
                OleDbCommand cmd = getDBCommand();
                DateTime? coveredStart, coveredEnd, projStart, projEnd;
                GetHistoricalPOR(out coveredStart, out coveredEnd);
                GetProjectedPOR(out projStart, out projEnd);
                if (startYear > (coveredStart.Value.Year))
                {
                    cmd.CommandText = "DELETE FROM [ET] WHERE [location id] = " + loc_id + " AND year(theDate) < " + startYear;
                    cmd.ExecuteNonQuery();
                }
                if (endYear < coveredEnd.Value.Year)
                {
                    cmd.CommandText = "DELETE FROM [ET] WHERE [location id] = " + loc_id + " AND year(theDate) > " + endYear;
                    cmd.ExecuteNonQuery();
                }
                if (projEnd.HasValue)
                    if (endYear < projEnd.Value.Year)
                        DeleteProjectedET();
                cmd = getDBCommand();
                if (startYear > (coveredStart.Value.Year))
                {
                    cmd.CommandText = "DELETE FROM [Precip] WHERE [location id] = " + loc_id + " AND year(theDate) < " + startYear;
                    cmd.ExecuteNonQuery();
                }
                if (endYear < coveredEnd.Value.Year)
                {
                    cmd.CommandText = "DELETE FROM [Precip] WHERE [location id] = " + loc_id + " AND year(theDate) > " + endYear;
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }

    /// <summary>
    /// Exception that carries only a message.
    /// </summary>
    public class CropException : Exception
    {
        public CropException(string msg)
            : base(msg)
        {
        }
    }
}

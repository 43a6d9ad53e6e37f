/*
 * Holds the database settings and per-demand service-area keys that feed demand nodes from Access
 * databases, and exposes those keys as a four-column grid. sa_keys lists demand names in grid
 * order, and three sorted dictionaries map each name to its location, soil and irrigated-acre
 * service-area keys; the grid members read and edit them, and SaveState and LoadState persist
 * them. AddLocationData, AddSoilData and AddIrrAcresData each open one component's database and
 * query its tables for the service areas stored under a demand's name. They then write location
 * weights, depth-group available water, or crop acreage and period into that node's DemandData.
 * AddSoilData also gets open soil databases under soilNRCSDir from GetAvailableSoilDatabases.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using IDS;
using System.Windows.Forms;

namespace SWAP_NG.Data
{
    /// <summary>
    /// Implements IOneToManyGridData. Each key, a demand name, has one value in column 0 and a list
    /// of values in each of columns 1 to 3, as GetRowCount and GetValue show.
    /// </summary>
    [Serializable()]
    public class DemandDBConfig : IOneToManyGridData
    {
        /// <summary>
        /// The enum order fixes each component's slot in demandComponents.
        /// </summary>
        public enum Components {Location, Soil, IrrigatedAcres }

        /// <summary>
        /// Sized from the enum's member count, three here, and filled in the constructor; index it
        /// with a Components cast.
        /// </summary>
        public DB_comp[] demandComponents = new DB_comp[Enum.GetNames(typeof(Components)).GetLength(0)];
        /// <summary>
        /// Root folder that GetAvailableSoilDatabases searches, together with all its subfolders,
        /// for soil databases; SaveState persists it.
        /// </summary>
        public string soilNRCSDir;

        /// <summary>
        /// Demand names in grid key order; the ikey argument of the grid members is an index into
        /// this list. SetValue and Delete add, rename and remove a name together with its entries
        /// in the three dictionaries below.
        /// </summary>
        private List<string> sa_keys = new List<string>();
        /// <summary>
        /// Demand name to the service-area keys that AddLocationData queries; grid column 1.
        /// </summary>
        private SortedDictionary<string, List<string>> CIR_ht = new SortedDictionary<string, List<string>>();
        /// <summary>
        /// Demand name to the service-area keys that AddSoilData queries; grid column 2.
        /// </summary>
        private SortedDictionary<string, List<string>> Soil_ht = new SortedDictionary<string, List<string>>();
        /// <summary>
        /// Demand name to the service-area keys that AddIrrAcresData queries; grid column 3.
        /// </summary>
        private SortedDictionary<string, List<string>> IrrAcres_ht = new SortedDictionary<string,List<string>>();

        /// <summary>
        /// Choice lists that GetDataChoices offers per grid column. UpdateChoices rebuilds the last
        /// three, and no code in this class fills demandChoices.
        /// </summary>
        public List<string> demandChoices = new List<string>();
        public List<string> locationChoices = new List<string>();
        public List<string> soilChoices = new List<string>();
        public List<string> irrAcresChoices = new List<string>();

        /// <summary>
        /// Creates the three components and gives each the labels of its configuration columns. The
        /// query methods read the configured fields through each Comp's table, SAField, extraFields
        /// and resultField.
        /// </summary>
        public DemandDBConfig()
        {
            demandComponents[(int)Components.Location] = new DB_comp();
            demandComponents[(int)Components.Soil] = new DB_comp();
            demandComponents[(int)Components.IrrigatedAcres] = new DB_comp();

            List<string> tempList = new List<string>();
            tempList.Add("Table");
            tempList.Add("Service Area Field");
            tempList.Add("Polygon Area Field");
            tempList.Add("NRCS Soil Field");
            demandComponents[(int)Components.Soil].SetColNames(tempList);

            tempList = new List<string>();
            tempList.Add("Table");
            tempList.Add("Service Area Field");
            tempList.Add("Polygon Area Field (can be null)");
            tempList.Add("Location Field");
            demandComponents[(int)Components.Location].SetColNames(tempList);

            tempList = new List<string>();
            tempList.Add("Table");
            tempList.Add("Service Area Field");
            tempList.Add("Year");
            tempList.Add("Crop");
            tempList.Add("Acreage Field");
            demandComponents[(int)Components.IrrigatedAcres].SetColNames(tempList);

            // Soil results are keyed on MUKEY, which AddSoilData selects by that fixed name and
            // looks up in the soil databases' component table.
            demandComponents[(int)Components.Soil].resultFieldFixed = "MUKEY";
            
        }

        /// <summary>
        /// Rebuilds the column choice lists from each component's current settings, so
        /// GetDataChoices offers current values after components change.
        /// </summary>
        internal void UpdateChoices()
        {
            locationChoices = demandComponents[(int)Components.Location].BuildChoices();
            soilChoices = demandComponents[(int)Components.Soil].BuildChoices();
            irrAcresChoices = demandComponents[(int)Components.IrrigatedAcres].BuildChoices();
        }

        /// <summary>
        /// For each demand with location keys, queries every Location component table for the
        /// locations of the demand's service areas and adds them to the demand's location list with
        /// a weight and the given source.
        /// </summary>
        public void AddLocationData(List<NodeContainer.Node> NodeList, string source)
        {
            string database = demandComponents[(int)Components.Location].database;
            OleDbConnection conn = new OleDbConnection();
            // The ACE OLE DB provider opens the Access file set as the Location component's
            // database.
            conn.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + database;
            try
            {
                conn.Open();
            }
            catch (OleDbException)
            {
                // A database that won't open ends the method before any node is touched.
                MessageBox.Show("Unable to open database " + database, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            OleDbCommand dbCommand = conn.CreateCommand();

            bool clear = false;
            // Asked once for the whole run. Yes empties the location list of each demand that has
            // location keys before rows are added; No keeps existing entries and only replaces
            // those with the same name.
            if (MessageBox.Show("Reset CIR Location lists for all demands?", "Reset All?",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
            {
                clear = true;
            }

            foreach (NodeContainer.Node node in NodeList)
            {
                // Only demand nodes are processed; other node types give null and are skipped.
                SWAP_NG.Nodes.DemandNode dNode = node as SWAP_NG.Nodes.DemandNode;
                if (dNode != null)
                {
                    // a CIR db key has been assigned?
                    if (CIR_ht.ContainsKey(dNode.NodeData.name) && CIR_ht[dNode.NodeData.name].Count > 0)
                    {
                        // this will replace any user changes
                        DemandData dData = dNode.NodeData as DemandData;
                        if (clear)
                        {
                            dData.Locations.locationList.Clear();
                        }

                        // Query tables for location weights
                        foreach (DB_comp.Comp comp in demandComponents[(int)Components.Location].compList)
                        {
                            // Components without a result field are skipped, so they add no
                            // locations.
                            if (comp.resultField != null)
                            {
                                // Builds SELECT [location][, sum([area]) as sum_area] FROM [table]
                                // WHERE [sa]=? OR [sa]=? ... GROUP BY [location], with one
                                // placeholder per service-area key. Field and table names go into
                                // the text in brackets; key values are bound as parameters.
                                dbCommand.CommandText = "SELECT [" + comp.resultField + "]";
                                
                                bool calcWeights = false;
                                // With an area field, each location is weighted by its summed
                                // area. Without one, each location gets weight 1 and totalSum
                                // stays 0, so the normalization below is skipped.
                                if (!string.IsNullOrEmpty(comp.extraFields[0]))
                                {
                                    dbCommand.CommandText += ", sum([" + comp.extraFields[0] + "]) as sum_area";
                                    calcWeights = true;
                                }

                                dbCommand.CommandText += " FROM [" + comp.table + "] WHERE ";
                                // The one command is reused for every component and node, so
                                // earlier parameters are cleared before new ones are bound.
                                dbCommand.Parameters.Clear();
                                for (int i = 0; i < CIR_ht[dNode.NodeData.name].Count; i++)
                                {
                                    string serviceArea = CIR_ht[dNode.NodeData.name][i];
                                    if (i > 0)
                                    {
                                        dbCommand.CommandText += " OR ";
                                    }
                                    dbCommand.CommandText += "[" + comp.SAField + "]=? ";
                                    // OLE DB binds ? markers by position, so parameters must be
                                    // added in the same order as the placeholders; the name plays
                                    // no part in matching.
                                    dbCommand.Parameters.Add("@" + comp.SAField, OleDbType.VarChar, 50).Value = serviceArea;
                                }
                                dbCommand.CommandText += " GROUP BY [" + comp.resultField+"]";

                                OleDbDataReader dbReader = dbCommand.ExecuteReader();

                                float totalSum = 0;
                                int sumCount = 0;
                                while (dbReader.Read())
                                {
                                    // Column 0 is the grouped location value, read as a string.
                                    string location = (string)dbReader[0];
                                    
                                    float areaSum = 1;

                                    if (calcWeights)
                                    {
                                        // The summed area comes back as a double and is narrowed
                                        // to float.
                                        areaSum = (float)((double)dbReader[1]);
                                        totalSum += areaSum;
                                    }

                                    // Removing any entry with the same name before appending keeps
                                    // one entry per location and puts this row at the end of the
                                    // list. GROUP BY makes names within one query distinct, so the
                                    // last sumCount entries are exactly this query's rows.
                                    dData.Locations.locationList.RemoveAll(li => li.name == location);
                                    
                                    dData.Locations.locationList.Add(
                                        new DemandLocationData.LocationItem(location, areaSum, source));
                                    
                                    sumCount++;
                                }
                                dbReader.Close();
                                
                                // if there was valid data, recalculate weights
                                if (totalSum > 0)
                                {
                                    // NOTE: new entries are at the end of the list,
                                    // only perform the correction on new entries
                                    for (int i = 0; i < sumCount; i++)
                                    {
                                        // Walks this query's rows from the end. A location under
                                        // 1% of the running total is taken out of the total and
                                        // marked with weight -1. For example, areas 60, 39.5 and
                                        // 0.5 give a total of 100; 0.5 is 0.5%, so it is marked
                                        // and the total becomes 99.5.
                                        DemandLocationData.LocationItem item = dData.Locations.locationList[dData.Locations.locationList.Count - i - 1];
                                        // The total shrinks as items are marked, so later items
                                        // are compared against the reduced total.
                                        if ((item.weight / totalSum) < .01)
                                        {
                                            totalSum -= item.weight;
                                            item.weight = -1; // delete self when done.
                                        }
                                    }

                                    // Normalize remaining locations
                                    for (int i = 0; i < sumCount; i++)
                                    {
                                        DemandLocationData.LocationItem item = dData.Locations.locationList[dData.Locations.locationList.Count - i - 1];
                                        // Dividing by the remaining total makes the kept weights
                                        // sum to 1: 60/99.5 ≈ 0.603 and 39.5/99.5 ≈ 0.397. The
                                        // marked -1 stays negative after division and is removed
                                        // next.
                                        item.weight /= totalSum;
                                    }

                                    // Remove less than zero weight
                                    dData.Locations.locationList.RemoveAll(test => test.weight < 0);
                                }
                            }
                        }
                    }
                }

            }
        }
        /// <summary>
        /// For each demand with soil keys, reads map units and their areas from the Soil component
        /// tables and looks up each unit's horizons in every soil database found under soilNRCSDir.
        /// It then sets six depth-group available-water values on every field of the demand.
        /// </summary>
        public void AddSoilData(List<NodeContainer.Node> NodeList)
        {
            string database = demandComponents[(int)Components.Soil].database;
            OleDbConnection conn = new OleDbConnection();
            conn.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + database;
            try
            {
                conn.Open();
            }
            catch (OleDbException)
            {
                MessageBox.Show("Unable to open database " + database, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            OleDbCommand dbCommand = conn.CreateCommand();

            // Opened once for all demands and closed at the end of this method.
            List<OleDbConnection> soilConns = GetAvailableSoilDatabases();

            foreach (NodeContainer.Node node in NodeList)
            {
                SWAP_NG.Nodes.DemandNode dNode = node as SWAP_NG.Nodes.DemandNode;
                if (dNode != null)
                {
                    if (Soil_ht.ContainsKey(dNode.NodeData.name) && Soil_ht[dNode.NodeData.name].Count > 0)
                    {
                        DemandData dData = dNode.NodeData as DemandData;

                        // weights and each awcPerGroup list grow together, one entry per map unit
                        // found in a soil database, so index i refers to the same unit in all
                        // seven lists.
                        List<float> weights = new List<float>();

                        List<float>[] awcPerGroup;
                        // Six depth groups of twelve depth slots each.
                        awcPerGroup = new List<float>[6];
                        for (int i = 0; i < 6; i++)
                        {
                            awcPerGroup[i] = new List<float>();
                        }

                        // Query tables for location weights
                        foreach (DB_comp.Comp comp in demandComponents[(int)Components.Soil].compList)
                        {
                                // Selects MUSYM and MUKEY by fixed name plus the area field from
                                // extraFields[0]. There is no GROUP BY, so each matching row is
                                // handled separately and its area becomes that unit's weight.
                                dbCommand.CommandText = "SELECT MUSYM, MUKEY";
                                dbCommand.CommandText += ", [" + comp.extraFields[0] + "]";
                                dbCommand.CommandText += " FROM [" + comp.table + "] WHERE ";
                                dbCommand.Parameters.Clear();
                                for (int i = 0; i < Soil_ht[dNode.NodeData.name].Count; i++)
                                {
                                    string serviceArea = Soil_ht[dNode.NodeData.name][i];
                                    if (i > 0)
                                    {
                                        dbCommand.CommandText += " OR ";
                                    }
                                    dbCommand.CommandText += "[" + comp.SAField + "]=? ";
                                    dbCommand.Parameters.Add("@" + comp.SAField, OleDbType.VarChar, 50).Value = serviceArea;
                                }

                                OleDbDataReader dbReader = dbCommand.ExecuteReader();
                                while (dbReader.Read())
                                {
                                    // MUKEY and the area column are read by name; the area must be
                                    // stored as a double for the cast to succeed.
                                    string mukey = (string)dbReader["MUKEY"];
                                    double weight = (double)dbReader[comp.extraFields[0]];

                                    // now go find this key.
                                    foreach (OleDbConnection soilConn in soilConns)
                                    {
                                        OleDbCommand command = soilConn.CreateCommand();
                                        // Joins component to chorizon on cokey to get each
                                        // horizon's top depth, bottom depth and awc_r for the map
                                        // unit.
                                        command.CommandText = "SELECT component.mukey, chorizon.hzdept_r, chorizon.hzdepb_r, chorizon.awc_r FROM component"
                                            + " INNER JOIN chorizon ON component.cokey = chorizon.cokey WHERE component.mukey = ? ";
                                        command.Parameters.Add("@mukey", OleDbType.VarChar, 50).Value = mukey;

                                        OleDbDataReader reader2 = null;
                                        try
                                        {
                                            reader2 = command.ExecuteReader();
                                        }
                                        catch (OleDbException)
                                        {
                                            MessageBox.Show("Unable to execute soil query.", "Database Read Failed.",
                                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            // A failed query skips this database for this key
                                            // only, after showing a message for each failure.
                                            continue;
                                        }
                                        // HasRows gates the bookkeeping, so a unit absent from a
                                        // database adds nothing.
                                        if (reader2.HasRows)
                                        {
                                            // One time per mukey
                                            weights.Add((float)weight);

                                            // 72 slots indexed by depth. Slot d holds the awc_r of
                                            // the horizon covering depth d, and slots that no
                                            // horizon covers stay 0.
                                            float[] awcPerSlot = new float[12 * 6];

                                            while (reader2.Read())
                                            {
                                                try
                                                {
                                                    // All three conversions run before any slot is
                                                    // written, so a value that cannot convert leaves
                                                    // that horizon's slots at 0.
                                                    int depb = Convert.ToInt32(reader2["hzdepb_r"]);
                                                    int dept = Convert.ToInt32(reader2["hzdept_r"]);
                                                    float awc = Convert.ToSingle(reader2["awc_r"]);

                                                    // Fills from top to bottom depth inclusive, so a
                                                    // depth shared by two horizons takes the value of
                                                    // the row read later. A horizon from 0 to 11 fills
                                                    // slots 0 through 11, all of group 0.
                                                    for (int i = dept; i <= depb; i++)
                                                    {
                                                        awcPerSlot[i] = awc;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    // thrown when data isn't defined
                                                    // since we just use them as the default 0, don't worry about it
                                                }
                                            }
                                            // Each group's value is the mean of its positive slots
                                            // only. For example, slots 0 to 5 at 0.2 with slots 6
                                            // to 11 empty give 0.2, not 0.1. A group with no
                                            // positive slot records 0.
                                            for(int i = 0; i < 6; i++)
                                            {
                                                float sum = 0;
                                                int validSlots = 0;
                                                for (int j = 0; j < 12; j++)
                                                {
                                                    if (awcPerSlot[i * 12 + j] > 0)
                                                    {
                                                        sum += awcPerSlot[i * 12 + j];
                                                        validSlots++;
                                                    }
                                                }
                                                if (validSlots > 0)
                                                {
                                                    awcPerGroup[i].Add(sum / validSlots);
                                                }
                                                else
                                                {
                                                    awcPerGroup[i].Add(0);
                                                }
                                            }
                                        }
                                        reader2.Close();
                                    }
                                }
                                dbReader.Close();
                        }

                        // combine results
                        float weightSum = 0;
                        // A unit is included only if some group has a positive average, and only
                        // included units add their weight to weightSum. Excluded units neither add
                        // weight nor pull the averages down.
                        bool[] include = new bool[weights.Count];
                        for (int i = 0; i < weights.Count; i++)
                        {
                            float include_sum = 0;
                            for (int j = 0; j < 6; j++)
                            {
                                include_sum += awcPerGroup[j][i];
                            }
                            include[i] = (include_sum > 0);
                            if (include_sum > 0)
                            {
                                weightSum += weights[i];
                            }
                        }
                        // Each group's result is the weighted mean across included units times 12,
                        // the slots per group. For example, weights 3 and 1 with group averages
                        // 0.15 and 0.10 give (0.45 + 0.10) / 4 = 0.1375, then 1.65. If no unit is
                        // included, every group stays 0 and the division by weightSum never runs.
                        float [] sumAwc = new float[6];
                        for (int j = 0; j < 6; j++)
                        {
                            for (int i = 0; i < weights.Count; i++)
                            {
                                if (include[i])
                                {
                                    sumAwc[j] += awcPerGroup[j][i] * weights[i] / weightSum;
                                }
                            }
                            sumAwc[j] *= 12;

                            foreach (DemandData.FieldData field in dData.fieldList)
                            {
                               // Every field of the demand gets the same six values, rounded to
                               // two decimals, replacing what it held.
                               field.awc[j] = (float) Math.Round(sumAwc[j], 2);
                            }
                        }
                    }
                }
            }

            // Closes the connections returned by GetAvailableSoilDatabases.
            foreach (OleDbConnection soilConn in soilConns)
            {
                soilConn.Close();
            }
        }

        /// <summary>
        /// Breadth-first search of soilNRCSDir and all its subdirectories for .mdb files whose
        /// table list contains both component and chorizon. Those connections are returned open,
        /// and the caller must close them.
        /// </summary>
        private List<OleDbConnection> GetAvailableSoilDatabases()
        {
            List<OleDbConnection> alist = new List<OleDbConnection>();

            List<string> edirs = new List<string>();
            edirs.Add(soilNRCSDir);

            // edirs works as a queue: the first entry is taken, and subdirectories are appended at
            // the end.
            while (edirs.Count > 0)
            {
                string currentDir = edirs[0];
                edirs.RemoveAt(0);

                // Check this dir for ace 
                string[] files;

                try
                {
                    files = Directory.GetFiles(currentDir, "*.mdb");
                }
                catch (DirectoryNotFoundException)
                {
                    // A missing directory at any level ends the whole search with an empty list.
                    return new List<OleDbConnection>();
                }
                foreach (string fi in files)
                {
                    OleDbConnection oleConn = new OleDbConnection();
                    oleConn.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + fi;
                    try
                    {
                        oleConn.Open();
                        // Table names come from OleDButils.BuildTableList with a GDB_ argument;
                        // only the exact names component and chorizon qualify.
                        List<string> tableList = OleDButils.BuildTableList(oleConn, "GDB_");

                        if (tableList.IndexOf("component") >= 0
                            && tableList.IndexOf("chorizon") >= 0)
                        {
                            alist.Add(oleConn);
                        }
                        else
                        {
                            oleConn.Close();    // not needed, remove from memory
                        }
                    }
                    catch (OleDbException)
                    {
                        // don't connect, next one
                    }
                }

                // Check this dir for subdirs, if found add to edirs list
                edirs.AddRange(Directory.GetDirectories(currentDir));
            }
            return alist;
        }

        /// <summary>
        /// For each demand with irrigation keys, sets the demand's period from the year range of
        /// its rows. It then writes summed acreage per crop and year into matching fields or adds
        /// new crops.
        /// </summary>
        public void AddIrrAcresData(List<NodeContainer.Node> NodeList)
        {
            string database = demandComponents[(int)Components.IrrigatedAcres].database;
            OleDbConnection conn = new OleDbConnection();
            conn.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + database;
            try
            {
                conn.Open();
            }
            catch (OleDbException)
            {
                MessageBox.Show("Unable to open database " + database, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            OleDbCommand dbCommand = conn.CreateCommand();

            foreach (NodeContainer.Node node in NodeList)
            {
                SWAP_NG.Nodes.DemandNode dNode = node as SWAP_NG.Nodes.DemandNode;
                if (dNode != null && IrrAcres_ht.ContainsKey(dNode.NodeData.name) && IrrAcres_ht[dNode.NodeData.name].Count > 0)
                {
                    DemandData dData = dNode.NodeData as DemandData;
                    foreach (DB_comp.Comp comp in demandComponents[(int)Components.IrrigatedAcres].compList)
                    {
                        // extraFields[0] names the year column and extraFields[1] the crop column;
                        // resultField names the acreage column that is summed.
                        string year_field = comp.extraFields[0];
                        string crop_field = comp.extraFields[1];

                        // The first query finds the minimum and maximum year over all rows for the
                        // demand's service areas. These years feed SetPeriod and serve as the base
                        // for year offsets.
                        dbCommand.CommandText = "SELECT min([" + year_field + "]) as min_year, max([" + year_field + "]) as max_year FROM [" + comp.table + "] WHERE ";
                        dbCommand.Parameters.Clear();

                        for (int i = 0; i < IrrAcres_ht[dNode.NodeData.name].Count; i++)
                        {
                            string serviceArea = IrrAcres_ht[dNode.NodeData.name][i];
                            if (i > 0)
                            {
                                dbCommand.CommandText += " OR ";
                            }
                            dbCommand.CommandText += "[" + comp.SAField + "]=? ";
                            dbCommand.Parameters.Add("@" + comp.SAField, OleDbType.VarChar, 50).Value = serviceArea;
                        }

                        int min_year = 0;
                        int max_year = 0;
                        OleDbDataReader dbReader = dbCommand.ExecuteReader();
                        // Keys that match no rows give one row holding NULL, which leaves the
                        // years at 0.
                        if (dbReader.Read() && !(dbReader["min_year"] is DBNull))
                        {
                            min_year = (int)dbReader["min_year"];
                            max_year = (int)dbReader["max_year"];

                            dData.SetPeriod(min_year, max_year);
                        }

                        dbReader.Close();

                        // min_year stays 0 when no rows matched, which skips the acreage query.
                        if (min_year > 0)
                        {
                            // The parameters bound for the first query are not cleared. This loop
                            // appends the same number of placeholders in the same order, so the
                            // key values still bound line up with them.
                            dbCommand.CommandText = "SELECT [" + crop_field + "], [" + year_field + "], sum([" + comp.resultField + "]) as total_acres FROM [" + comp.table + "] WHERE ";
                            for (int i = 0; i < IrrAcres_ht[dNode.NodeData.name].Count; i++)
                            {
                                string serviceArea = IrrAcres_ht[dNode.NodeData.name][i];
                                if (i > 0)
                                {
                                    dbCommand.CommandText += " OR ";
                                }
                                dbCommand.CommandText += "[" + comp.SAField + "]=? ";
                            }
                            // Grouping by crop and year gives one acreage total per crop per year.
                            dbCommand.CommandText += " GROUP BY [" + crop_field + "], [" + year_field + "]";

                            dbReader = dbCommand.ExecuteReader();
                            while (dbReader.Read())
                            {
                                string cropType = (string)dbReader[crop_field];
                                int year = (int)dbReader[year_field];
                                float acres = (float)((double)dbReader["total_acres"]);

                                // Acreage is rounded to four decimals.
                                float val = (float) Math.Round((double)acres, 4);

                                bool add_new = true;

                                // A crop already among the fields has this year's entry
                                // overwritten at index year - min_year; with min_year 2001, a 2004
                                // row writes slot 3. Every field with a matching crop type is
                                // updated.
                                foreach (DemandData.FieldData field in dData.fieldList)
                                {
                                    if (field.cropType == cropType)
                                    {
                                        field.acres[(year - min_year)][1] = val;
                                        add_new = false;
                                    }
                                }
                                if (add_new)
                                {
                                    // AddCrop receives the crop, the row's actual year and the
                                    // rounded value.
                                    dData.AddCrop(cropType, year, val);
                                }

                            }
                            dbReader.Close();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Empties the key list and all three dictionaries; LoadState calls it before refilling
        /// them.
        /// </summary>
        private void ClearData()
        {
            sa_keys.Clear();
            CIR_ht.Clear();
            Soil_ht.Clear();
            IrrAcres_ht.Clear();
        }

        /// <summary>
        /// Writes a DBConfig element holding each component's state in enum order, then the key
        /// list, the three dictionaries and soilNRCSDir; LoadState's else branch reads the same
        /// names back.
        /// </summary>
        public void SaveState(IDSXmlTextWriter writer)
        {
            writer.WriteStartElement("DBConfig");
            foreach (DB_comp c in demandComponents)
            {
                c.SaveState(writer);
            }

            writer.SetElementValList("ServiceArea_Keys", sa_keys);
            writer.SetElementValDictOfLists("LocationInfo", CIR_ht);
            writer.SetElementValDictOfLists("SoilInfo", Soil_ht);
            writer.SetElementVal("SoilNRCSDir", soilNRCSDir);
            writer.SetElementValDictOfLists("IrrAcresInfo", IrrAcres_ht);
            writer.WriteEndElement();
        }
        /// <summary>
        /// Returns false if there is no DBConfig child or if any component fails to load.
        /// Components load before the key data is cleared, so a component failure leaves the
        /// current keys in place.
        /// </summary>
        public bool LoadState(IDSXmlNav nav)
        {
            if (nav.MoveToChild("DBConfig"))
            {
                foreach (DB_comp c in demandComponents)
                {
                    if (!c.LoadState(nav))
                    {
                        return false;
                    }
                }
                ClearData();
                bool old_format = false;
                // A Keys element marks the layout with Key and Dict children. SaveState writes
                // ServiceArea_Keys instead, so its output takes the else branch.
                if (nav.MoveToChild("Keys"))
                {
                    while (nav.MoveToChild("Key"))
                    {
                        sa_keys.Add(nav.GetValue());
                        // Each child is deleted once read so the next MoveToChild reaches the
                        // following one; this changes the document the navigator holds.
                        nav.Nav.DeleteSelf();
                    }
                    nav.MoveToParent();
                    old_format = true;
                }
                if (old_format)
                {
                    if (nav.MoveToChild("LocationInfo"))
                    {
                        while (nav.MoveToChild("LocationDict"))
                        {
                            // Each LocationDict holds one key and its LocationValue children.
                            string key = nav.GetElementVal("LocationKey");
                            List<string> list = new List<string>();

                            while (nav.MoveToChild("LocationValue"))
                            {
                                list.Add(nav.GetValue());
                                nav.Nav.DeleteSelf();
                            }
                            // Dictionary Add throws on a repeated key.
                            CIR_ht.Add(key, list);
                            nav.Nav.DeleteSelf();
                        }
                        nav.MoveToParent();
                    }

                    if (nav.MoveToChild("SoilInfo"))
                    {
                        while (nav.MoveToChild("SoilDict"))
                        {
                            string key = nav.GetElementVal("SoilKey");
                            List<string> list = new List<string>();

                            while (nav.MoveToChild("SoilValue"))
                            {
                                list.Add(nav.GetValue());
                                nav.Nav.DeleteSelf();
                            }
                            Soil_ht.Add(key, list);
                            // In this layout soilNRCSDir is read inside each SoilDict, so the
                            // value from the last one remains.
                            soilNRCSDir = nav.GetElementVal("SoilNRCSDir");
                            nav.Nav.DeleteSelf();
                        }
                        nav.MoveToParent();
                    }
                    if (nav.MoveToChild("IrrAcresInfo"))
                    {
                        while (nav.MoveToChild("IrrAcresDict"))
                        {
                            string key = nav.GetElementVal("IrrAcresKey");
                            List<string> list = new List<string>();

                            while (nav.MoveToChild("IrrAcresValue"))
                            {
                                list.Add(nav.GetValue());
                                nav.Nav.DeleteSelf();
                            }
                            IrrAcres_ht.Add(key, list);
                            nav.Nav.DeleteSelf();
                        }
                        nav.MoveToParent();
                    }
                }
                else
                {
                    // Replaces the list and dictionary fields with objects read from the
                    // navigator.
                    sa_keys = nav.GetElementValList<string>("ServiceArea_Keys");
                    CIR_ht = nav.GetElementValDictOfLists("LocationInfo");
                    Soil_ht = nav.GetElementValDictOfLists("SoilInfo");
                    soilNRCSDir = nav.GetElementVal("SoilNRCSDir");
                    IrrAcres_ht = nav.GetElementValDictOfLists("IrrAcresInfo");
                }
                // Returns to DBConfig's parent, pairing with the MoveToChild above.
                nav.MoveToParent();
                return true;
            }
            return false;
        }

        #region IOneToManyGridData Members

        /// <summary>
        /// Number of demand names, the same count as RowCount.
        /// </summary>
        public int KeyCount
        {
            get { return sa_keys.Count; }
        }

        /// <summary>
        /// Column 0 always has one row. Columns 1 to 3 have as many rows as the demand's key list,
        /// or 0 if the name has no list. An ikey at or past the key count gives 0 without checking
        /// the column; any other column throws.
        /// </summary>
        public int GetRowCount(int ikey, int icol)
        {
            if (ikey < sa_keys.Count)
            {
                string usekey = sa_keys[ikey];
                switch (icol)
                {
                    case (0):
                        // The 0 column is the key column
                        // There is always exactly one key
                        return 1;
                    case (1):
                        if (CIR_ht.ContainsKey(usekey))
                        {
                            return CIR_ht[usekey].Count;
                        }
                        break;
                    case (2):
                        if (Soil_ht.ContainsKey(usekey))
                        {
                            return Soil_ht[usekey].Count;
                        }
                        break;
                    case (3):
                        if (IrrAcres_ht.ContainsKey(usekey))
                        {
                            return IrrAcres_ht[usekey].Count;
                        }
                        break;
                    default:
                        throw new Exception("Invalid key.");
                }
            }
            return 0;

        }

        /// <summary>
        /// Returns null for rows past the end of a list, and column 0 has a value only in row 0.
        /// Unlike GetRowCount, ikey must be in range and the demand must have an entry in the
        /// column's dictionary, or the lookups throw.
        /// </summary>
        public object GetValue(int ikey, int irow, int icol)
        {
            string usekey = sa_keys[ikey];
            switch (icol)
            {
                case (0):
                    // The 0 column is the key column
                    if (irow == 0)
                    {
                        return usekey;
                    }
                    else
                    {
                        return null;
                    }
                case (1):
                    if (irow < CIR_ht[usekey].Count)
                    {
                        return CIR_ht[usekey][irow];
                    }
                    break;
                case (2):
                    if (irow < Soil_ht[usekey].Count)
                    {
                        return Soil_ht[usekey][irow];
                    }
                    break;
                case (3):
                    if (irow < IrrAcres_ht[usekey].Count)
                    {
                        return IrrAcres_ht[usekey][irow];
                    }
                    break;
                default:
                    throw new Exception("Invalid key.");
            }
            return null;
        }

        /// <summary>
        /// Returns false when an edit is refused and true otherwise, including when nothing
        /// changed.
        /// </summary>
        public bool SetValue(int ikey, int irow, int icol, object val)
        {
            // An ikey past the end means an edit on the empty new-row line.
            if (ikey >= sa_keys.Count)
            {
                // Row set on new key, go ahead and add the key
                if (icol == 0)
                {
                    string strVal = (string)val;
                    // A new name must be non-empty and not already used; an accepted name gets an
                    // empty list in all three dictionaries.
                    if (sa_keys.IndexOf(strVal) >= 0 || string.IsNullOrEmpty(strVal))
                    {
                        // No duplicate keys, ideally this wouldn't be thrown up since
                        // EulerTreeView.cs ensures no duplicates.
                        return false;
                    }
                    else
                    {
                        sa_keys.Add(strVal);
                        CIR_ht.Add(strVal, new List<string>());
                        Soil_ht.Add(strVal, new List<string>());
                        IrrAcres_ht.Add(strVal, new List<string>());
                    }
                }
                else
                {
                    // A value in another column on the new-row line raises an EditError, while a
                    // null there is ignored.
                    if (val != null)
                    {
                        throw new IDSBaseGrid.EditError(irow, icol, val, null, "Please assign a demand first.");
                    }
                }
            }
            else
            {
                if (val != null)
                {
                    string usekey = sa_keys[ikey];
                    switch (icol)
                    {
                        case (0):
                            // The 0 column is the key column
                            if (irow == 0)
                            {
                                string strVal = (string)val;
                                // Renaming to a name already in use is refused. Otherwise the name
                                // is changed in place in sa_keys, and each list moves to the new
                                // name with its keys intact.
                                if (sa_keys.IndexOf(strVal) >= 0)
                                {
                                    // No duplicate keys, ideally this wouldn't be thrown up since
                                    // EulerTreeView.cs ensures no duplicates.
                                    return false;
                                }
                                else
                                {
                                    sa_keys[ikey] = strVal;
                                    CIR_ht[strVal] = CIR_ht[usekey];
                                    CIR_ht.Remove(usekey);
                                    Soil_ht[strVal] = Soil_ht[usekey];
                                    Soil_ht.Remove(usekey);
                                    IrrAcres_ht[strVal] = IrrAcres_ht[usekey];
                                    IrrAcres_ht.Remove(usekey);
                                }
                            }
                            break;
                        case (1):
                            // Columns 1 to 3 replace or append one service-area key in that
                            // column's list through SetValueDB.
                            SetValueDB(CIR_ht, irow, usekey, (string)val);
                            break;
                        case (2):
                            SetValueDB(Soil_ht, irow, usekey, (string)val);
                            break;
                        case (3):
                            SetValueDB(IrrAcres_ht, irow, usekey, (string)val);
                            break;
                        default:
                            throw new Exception("Invalid key.");
                    }
                }
                else
                {
                    // do not set to null
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Creates the list if the demand has none, then overwrites row irow, or appends when irow
        /// is at or past the end; irow 5 on a two-item list adds the value as row 2.
        /// </summary>
        private void SetValueDB(SortedDictionary<string, List<string>> DB_ht, int irow, string key, string val)
        {
            if (!DB_ht.ContainsKey(key))
            {
                DB_ht[key] = new List<string>();
            }

            if (irow >= DB_ht[key].Count)
            {
                DB_ht[key].Add(val);
            }
            else
            {
                DB_ht[key][irow] = val;
            }
        }

        /// <summary>
        /// Column 0 row 0 removes the demand and its three lists, and other rows of column 0 do
        /// nothing. Columns 1 to 3 remove one key when irow is in range.
        /// </summary>
        public void Delete(int ikey, int irow, int icol)
        {
            string usekey = sa_keys[ikey];
            switch (icol)
            {
                case (0):
                    // The 0 column is the key column
                    if (irow == 0)
                    {
                        sa_keys.RemoveAt(ikey);
                        Soil_ht.Remove(usekey);
                        CIR_ht.Remove(usekey);
                        IrrAcres_ht.Remove(usekey);
                    }
                    break;
                case (1):
                    if (irow < CIR_ht[usekey].Count)
                    {
                        CIR_ht[usekey].RemoveAt(irow);
                    }
                    break;
                case (2):
                    if (irow < Soil_ht[usekey].Count)
                    {
                        Soil_ht[usekey].RemoveAt(irow);
                    }
                    break;
                case (3):
                    if (irow < IrrAcres_ht[usekey].Count)
                    {
                        IrrAcres_ht[usekey].RemoveAt(irow);
                    }
                    break;
                default:
                    throw new Exception("Invalid key.");
            }
        }

        /// <summary>
        /// Has no body; new keys and rows come from SetValue.
        /// </summary>
        public void Add(int ikey, int new_row_count)
        {
        }

        #endregion

        #region IGridData Members

        public int RowCount
        {
            get { return sa_keys.Count; }
        }

        public int ColumnCount
        {
            // Demand name plus the location, soil and irrigation key columns.
            get { return 4; }
        }

        /// <summary>
        /// Every column holds strings.
        /// </summary>
        public Type GetDataType(int c)
        {
            return typeof(string);
        }

        public string GetColumnName(int c)
        {
            switch (c)
            {
                case (0):
                    return "Demand Name";
                case (1):
                    return "Location DB Key";
                case (2):
                    return "Soil DB Key";
                case (3):
                    return "Irrigation DB Key";
                default:
                    throw new Exception("Invalid column");
            }
        }

        /// <summary>
        /// Row names are the row indices themselves.
        /// </summary>
        public object GetRowName(int r)
        {
            return r;
        }

        public string GetHeaderRowName()
        {
            return "";
        }

        /// <summary>
        /// Each call copies the column's choice list into a new array.
        /// </summary>
        public object[] GetDataChoices(int c)
        {
            switch (c)
            {
                case (0):
                    return demandChoices.ToArray();
                case (1):
                    return locationChoices.ToArray();
                case (2):
                    return soilChoices.ToArray();
                case (3):
                    return irrAcresChoices.ToArray();
                default:
                    throw new Exception("Invalid column.");
            }
        }

        /// <summary>
        /// Row deletion through this member is always refused; Delete removes keys and rows.
        /// </summary>
        public bool DeleteRow(int r)
        {
            return false;
        }

        /// <summary>
        /// These flags report no custom colors or fonts; GetFGColor and GetBGColor throw if called
        /// anyway.
        /// </summary>
        public bool ChangesFGColor
        {
            get { return false; }
        }

        public System.Drawing.Color GetFGColor(int r, int c)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool ChangesBGColor
        {
            get { return false; }
        }

        public System.Drawing.Color GetBGColor(int r, int c)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool ChangesFont
        {
            get { return false; }
        }

        public System.Drawing.Font GetFont(int r, int c)
        {
            return null;
        }

        /// <summary>
        /// No column has a minimum or maximum bound.
        /// </summary>
        public object GetMinValue(int c)
        {
            return null;
        }

        public object GetMaxValue(int c)
        {
            return null;
        }

        #endregion
    }
}

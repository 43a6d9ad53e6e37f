/*
 * Builds the user's source databases directly with SQLite and points a DB_comp of the project's
 * DemandDBConfig at each one, giving its table and column names. Demands are added through the
 * toolbar, and each demand's keys are written into config rows. The test then runs one of the
 * project's calculators and checks the result against sums traced in comments. Each test uses a
 * new project and form, so config and the node list start empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using NUnit.Framework;
using SWAP_NG.Data;

namespace SWAP_NG.Access
{
    /// <summary>
    /// The demand database calculators (DemandDBConfig behind DemandDBEditor) on Access
    /// databases, which are SQLite files here: the user's location and soil tables are made with
    /// SQLite, the irrigated-acres database by the program. Needs a display (xvfb-run).
    /// </summary>
    [TestFixture]
    public class DemandDBTest
    {
        SWAPForm form;
        string dir;
        DemandDBConfig config;

        [SetUp]
        public void SetUp()
        {
            SWAP_Project.self = new SWAP_Project();
            form = new SWAPForm();
            form.Show();
            // This is taken after the new project is made, so it belongs to this test's project.
            config = SWAP_Project.self.demandDB;
            dir = Path.Combine(Path.GetTempPath(), "SWAP_DemandDB_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
        }

        [TearDown]
        public void TearDown()
        {
            form.Close();
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Creates any subfolders first, so nested names such as nrcs/nm/soildb_NM.mdb work. Each
        /// statement runs in its own command, and the using block closes the file before the
        /// program opens it.
        /// </summary>
        string MakeDB(string name, params string[] sql)
        {
            string path = Path.Combine(dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (SqliteConnection c = new SqliteConnection("Data Source=" + path))
            {
                c.Open();
                foreach (string s in sql)
                    using (SqliteCommand cmd = c.CreateCommand())
                    {
                        cmd.CommandText = s;
                        cmd.ExecuteNonQuery();
                    }
            }
            return path;
        }

        /// <summary>
        /// Clicks "Demand" and takes the last node, which is the one just added. It names the node
        /// and gives it the period 2007 to 2008, then stores the name in config. Later calls give
        /// D1 row 0, D3 row 2 and D4 row 3, matching the order in which the demands were added.
        /// </summary>
        DemandData AddDemand(string name)
        {
            foreach (ToolStripItem item in form.toolStrip.Items)
                if (item.Text == "Demand")
                    item.PerformClick();
            List<NodeContainer.Node> nodes = SWAP_Project.self.NodeList;
            DemandData dd = (DemandData)nodes[nodes.Count - 1].NodeData;
            dd.name = name;
            dd.SetInitialPeriod(2007, 2008);
            config.SetValue(config.KeyCount, 0, 0, name);
            return dd;
        }

        /// <summary>
        /// Points comp at db, adds one entry and sets its columns 0, 1, 2… in the order given
        /// (table first, then the fields), so the argument order matters.
        /// </summary>
        static void SetComponent(DB_comp comp, string db, params string[] columns)
        {
            comp.SetDB(db);
            comp.Add();
            for (int i = 0; i < columns.Length; i++)
                comp.SetValue(0, i, columns[i]);
        }

        /// <summary>
        /// Answers the next message box (Mono's MessageBox is a form of the application).
        /// </summary>
        internal static void AnswerMessageBox(DialogResult answer)
        {
            // Polls every 100 ms on a UI timer, so it still ticks while a modal box runs its own
            // message loop. Setting DialogResult closes that box.
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        // Stopping after the first match answers only one box.
                        t.Stop();
                        f.DialogResult = answer;
                        return;
                    }
            };
            t.Start();
        }

        [Test]
        public void LocationWeightsFromAreaSums()
        {
            // SA1 holds L1 50 and L2 30; SA2 holds L1 20 and L3 0.5. SA3 is never chosen, so its
            // 99 never counts.
            string db = MakeDB("loc.mdb", "CREATE TABLE Parcels (SA VARCHAR(20), LOC VARCHAR(20), AREA FLOAT)",
                "INSERT INTO Parcels VALUES ('SA1', 'L1', 50), ('SA1', 'L2', 30), ('SA2', 'L1', 20), ('SA2', 'L3', 0.5), ('SA3', 'L4', 99)");
            SetComponent(config.demandComponents[(int)DemandDBConfig.Components.Location], db, "Parcels", "SA", "AREA", "LOC");
            DemandData d1 = AddDemand("D1");
            config.SetValue(0, 0, 1, "SA1");
            config.SetValue(0, 1, 1, "SA2");

            // The answer is armed before AddLocationData, so a question box it shows does not
            // stall the test.
            AnswerMessageBox(DialogResult.Yes);
            config.AddLocationData(SWAP_Project.self.NodeList, "ET Toolbox");
            // L1 70, L2 30, L3 0.5 (under 1% of 100.5: dropped), shares of 100
            List<DemandLocationData.LocationItem> locs = d1.Locations.locationList;
            Assert.AreEqual(2, locs.Count);
            Assert.AreEqual(0.7f, locs.Find(l => l.name == "L1").weight, 1e-6);
            Assert.AreEqual(0.3f, locs.Find(l => l.name == "L2").weight, 1e-6);
            Assert.AreEqual("ET Toolbox", locs[0].cir_source);
        }

        [Test]
        public void SoilAWCFromNRCSHorizonsWeightedByChosenAreaField()
        {
            // For SA1, MUKEY 100 has 30 acres and MUKEY 200 has 10, 40 in all. SA2 is not chosen.
            string db = MakeDB("soil.mdb", "CREATE TABLE SoilPoly (SA VARCHAR(20), MUSYM VARCHAR(10), MUKEY VARCHAR(10), ACRES FLOAT)",
                "INSERT INTO SoilPoly VALUES ('SA1', 'Ab', '100', 30), ('SA1', 'Cd', '200', 10), ('SA2', 'Ef', '200', 99)");
            // For c1, horizon 0–11 has awc 0.15 and horizon 12–23 has 0.10; c2 has a single
            // horizon 0–23 with 0.20, which counts in both layers. Traced: 12 * 6.5 / 40 = 1.95
            // and 12 * 5 / 40 = 1.5.
            MakeDB("nrcs/nm/soildb_NM.mdb", "CREATE TABLE component (mukey VARCHAR(30), cokey VARCHAR(30))",
                "CREATE TABLE chorizon (cokey VARCHAR(30), hzdept_r INT, hzdepb_r INT, awc_r FLOAT)",
                "INSERT INTO component VALUES ('100', 'c1'), ('200', 'c2')",
                "INSERT INTO chorizon VALUES ('c1', 0, 11, 0.15), ('c1', 12, 23, 0.10), ('c2', 0, 23, 0.20)");
            SetComponent(config.demandComponents[(int)DemandDBConfig.Components.Soil], db, "SoilPoly", "SA", "ACRES", "MUKEY");
            // This is the folder in which MakeDB placed nm/soildb_NM.mdb.
            config.soilNRCSDir = Path.Combine(dir, "nrcs");
            DemandData d1 = AddDemand("D1");
            d1.AddCrop("Alfalfa", 100, false);
            config.SetValue(0, 0, 2, "SA1");

            SWAP_Project.self.AddSoilData(config);
            // 12 * (0.15 * 30 + 0.20 * 10) / 40 and 12 * (0.10 * 30 + 0.20 * 10) / 40
            float[] awc = d1.fieldList[0].awc;
            Assert.AreEqual(1.95f, awc[0], 1e-4);
            Assert.AreEqual(1.5f, awc[1], 1e-4);
            Assert.AreEqual(0f, awc[2]);
        }

        [Test]
        public void FillIrrAcresDBThenAddAcreageSums()
        {
            string db = Path.Combine(dir, "acres.mdb");
            // An empty file opens as an empty database, and CheckCreateIrrAcresTables creates the
            // tables in it.
            File.Create(db).Close();
            SWAP_Project.self.CheckCreateIrrAcresTables(db);
            DemandData d1 = AddDemand("D1");
            d1.AddCrop("Alfalfa", 100, false);
            d1.AddCrop("Corn", 40, false);
            DemandData d2 = AddDemand("D2");
            d2.AddCrop("Alfalfa", 50, false);
            // Filling twice replaces each demand's rows.
            SWAP_Project.self.BuildIrrAcresDB(db, "IrrAcres", "Location", "Crop Year", "Crop Type", "Acres");
            // If rows were appended instead of replaced, D3 below would sum to 300 acres of
            // Alfalfa instead of 150.
            SWAP_Project.self.BuildIrrAcresDB(db, "IrrAcres", "Location", "Crop Year", "Crop Type", "Acres");

            SetComponent(config.demandComponents[(int)DemandDBConfig.Components.IrrigatedAcres], db, "IrrAcres", "Location", "Crop Year", "Crop Type", "Acres");
            DemandData d3 = AddDemand("D3");
            // D3 draws on D1 and D2: Alfalfa is 100 + 50 = 150 in both 2007 and 2008, and Corn is
            // 40, from D1 only.
            config.SetValue(2, 0, 3, "D1");
            config.SetValue(2, 1, 3, "D2");
            // a key with no acreage rows leaves its demand as it was
            DemandData d4 = AddDemand("D4");
            config.SetValue(3, 0, 3, "D9");
            SWAP_Project.self.AddAcreageData(config);
            // D4's key D9 matches no rows, so D4 keeps the 2007 start set by AddDemand.
            Assert.AreEqual(2007, d4.StartYear);
            Assert.AreEqual(2007, d3.StartYear);
            Assert.AreEqual(2008, d3.EndYear);
            Assert.AreEqual("Alfalfa", d3.fieldList[0].cropType);
            Assert.AreEqual(150f, d3.fieldList[0].acres[2007][1]);
            Assert.AreEqual(150f, d3.fieldList[0].acres[2008][1]);
            Assert.AreEqual("Corn", d3.fieldList[1].cropType);
            Assert.AreEqual(40f, d3.fieldList[1].acres[2008][1]);
        }
    }
}

/*
 * Runs the project's demand jobs without a form. SetUp builds a fresh SWAP_Project on a
 * ContainerDA network with two crops and two demand nodes, then fills an ET database file with
 * constant daily values; each test calls one project-wide job and checks the numbers it writes
 * into the demands' fields. Every file made by NewFile is recorded in files and deleted in
 * TearDown. Several tests run RecalculateCIR first, because the empty-demand check and the reports
 * read the cir_data it fills.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using IDS;
using NodeContainer;
using NUnit.Framework;
using SWAP_NG.Data;
using SWAP_NG.Nodes;

namespace SWAP_NG
{
    /// <summary>
    /// The Demands menu's jobs on a project of two demands (D1 grows Alfalfa, D2 Chile) over
    /// 2007-2008, 96 acres each, with an ET database on the Access stand-in (an SQLite file)
    /// holding Alfalfa ET 0.25 in/day and effective precip 0.125 in/day at locations D1 and D2.
    /// </summary>
    [TestFixture]
    public class DemandJobsTest
    {
        SWAP_Project proj;
        DemandNode d1, d2;
        List<string> files = new List<string>();

        [SetUp]
        public void SetUp()
        {
            // Setting the static SWAP_Project.self to the same instance as proj keeps any code
            // that reads the static project on this test's data.
            proj = SWAP_Project.self = new SWAP_Project();
            ContainerDA container = new ContainerDA();
            container.Network = proj;
            // The network has to be linked to the container before nodes are added through it.
            proj.InitializeNodeLinkList(container);
            // The RAM test reads Alfalfa's values as 1 ft of roots at first, 4 ft after full cover
            // and MAD 50; Chile grows to only 2 ft.
            proj.cropData.cropList.Add(new CropData.CropItem("Alfalfa", 1, 4, 60, 50));
            proj.cropData.cropList.Add(new CropData.CropItem("Chile", 1, 2, 30, 50));
            d1 = AddDemand(container, "D1", "Alfalfa");
            d2 = AddDemand(container, "D2", "Chile");

            string db = NewFile();
            CIR_DB_OLEDB et = new CIR_DB_OLEDB();
            et.db.DBName = db;
            et.CreateTables();
            // Only Alfalfa gets an ET series, so Chile has none, and that is why D2 fails in the
            // CIR test.
            et.sourceType = "IDSCU";
            foreach (string loc in new string[] { "D1", "D2" })
            {
                et.StoreTimeData(loc, "IDSCU", "Alfalfa", Daily(0.25f));
                // Precip is stored with a null crop; only the location and source type identify
                // it.
                et.StorePrecip(loc, "IDSCU", null, Daily(0.125f));
            }
            proj.ET_DB = et;
        }

        [TearDown]
        public void TearDown()
        {
            foreach (string f in files)
                File.Delete(f);
        }

        string NewFile()
        {
            // GetTempFileName creates the file on disk, so the path is recorded for deletion at
            // once.
            string f = Path.GetTempFileName();
            files.Add(f);
            return f;
        }

        DemandNode AddDemand(ContainerDA container, string name, string crop)
        {
            DemandNode dn = new DemandNode(container, new Rectangle(10, 10, 32, 32), "demand");
            container.ExecuteCommand(new AddNodeCommand(dn));
            DemandData dd = (DemandData)dn.NodeData;
            dd.name = name;
            dd.SetInitialPeriod(2007, 2008);
            // Six AWC values of 2 in/ft; the soil report lists them under depth columns 1 to 6.
            dd.AddCrop(crop, 96f, false).awc = new float[] { 2, 2, 2, 2, 2, 2 };
            // Each demand's CIR location carries the demand's own name with weight 1, so D1 reads
            // the D1 series in full.
            dd.AddLocation(name, 1f, "IDSCU");
            return dn;
        }

        static TimeData Daily(float v)
        {
            TimeData td = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.TOTAL);
            td.SetPeriod(2007, 2008);
            td.Fill(v, 2007, 2008);
            return td;
        }

        static DemandData.FieldData Field(DemandNode dn)
        {
            return ((DemandData)dn.NodeData).fieldList[0];
        }

        void RecalculateCIR(out List<string> errors, out List<Node> nodes)
        {
            // The worker only carries progress reporting; RecalculateDemandCIR is called directly
            // on this thread, not through RunWorkerAsync.
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            proj.RecalculateDemandCIR(bw, out errors, out nodes);
        }

        /// <summary>
        /// The report, as written before the project hands it to the desktop's viewer (which
        /// Mono does not start here, README).
        /// </summary>
        string[] Report(Action<string> write)
        {
            string f = NewFile();
            // A Win32Exception from the writer is ignored so the file it wrote can still be read
            // back.
            try { write(f); }
            catch (Win32Exception) { }
            return File.ReadAllLines(f);
        }

        [Test]
        public void RecalculateCIRFromETDatabase()
        {
            List<string> errors;
            List<Node> nodes;
            RecalculateCIR(out errors, out nodes);

            // (0.25 ET - 0.125 precip) in/day on 96 acres = 1 acre-foot a day
            Assert.AreEqual(1f, Field(d1).cir_data[new DateTime(2007, 7, 1)]);
            Assert.AreEqual(1f, Field(d1).cir_data[new DateTime(2008, 12, 31)]);
            // With no Chile series in the database, D2 is reported and returned, and its CIR stays
            // 0.
            Assert.AreEqual(new List<string> { "Can't find crop Chile in database for demand D2" }, errors);
            Assert.AreEqual(new List<Node> { d2 }, nodes);
            Assert.AreEqual(0f, Field(d2).cir_data[new DateTime(2007, 7, 1)]);
        }

        [Test]
        public void RecalculateRAMFromSoils()
        {
            proj.RecalculateDemandRAM();
            // 2 in/ft of soil, MAD 50 %, 96 acres: 1 ft of roots on the first day, 4 ft after full cover
            Assert.AreEqual(2f / 12 * 96 * 0.5f, Field(d1).RAM_max[new DateTime(2007, 1, 1)], 1e-4);
            // July 1 is past full cover, so Alfalfa's roots are at 4 ft: 2 × 4 / 12 × 96 × 0.5 =
            // 32 acre-feet.
            Assert.AreEqual(8f / 12 * 96 * 0.5f, Field(d1).RAM_max[new DateTime(2007, 7, 1)], 1e-4);
            // Chile's roots reach only 2 ft: 2 × 2 / 12 × 96 × 0.5 = 16 acre-feet.
            Assert.AreEqual(4f / 12 * 96 * 0.5f, Field(d2).RAM_max[new DateTime(2008, 7, 1)], 1e-4);

            // a crop without a MAD takes 100 %
            proj.cropData.cropList[1].mad = 0;
            proj.RecalculateDemandRAM();
            // With MAD 0 the full capacity counts: 4 / 12 × 96 = 32 acre-feet.
            Assert.AreEqual(4f / 12 * 96, Field(d2).RAM_max[new DateTime(2008, 7, 1)], 1e-4);
        }

        [Test]
        public void AddAndClearCIRLocations()
        {
            proj.ClearCIRLocations();
            Assert.AreEqual(0, ((DemandData)d1.NodeData).Locations.locationList.Count);

            // The test expects this call to give each demand a location named after itself with
            // weight 1, and to fill CIR from it without a separate recalculation.
            proj.AddLocationToEachDemand(true);
            DemandLocationData.LocationItem li = ((DemandData)d1.NodeData).Locations.locationList[0];
            Assert.AreEqual("D1", li.name);
            Assert.AreEqual(1f, li.weight);
            Assert.AreEqual(1f, Field(d1).cir_data[new DateTime(2008, 3, 1)]);
        }

        [Test]
        public void SetPeriodAndCopyAcreage()
        {
            // The new years 2006 and 2009 get 0 acres, and the 96 acres already set for 2007 and
            // 2008 are kept.
            proj.SetPeriodForDemands(2006, 2009);
            DemandData dd = (DemandData)d1.NodeData;
            Assert.AreEqual(2006, dd.StartYear);
            Assert.AreEqual(2009, dd.EndYear);
            Assert.AreEqual(0f, Field(d1).acres[2009][1]);
            Assert.AreEqual(0f, Field(d1).acres[2006][1]);
            Assert.AreEqual(96f, Field(d1).acres[2008][1]);

            Field(d1).acres[2008][1] = 50f;
            // The 50 written into 2008 is copied forward to 2010, and EndYear grows with it; D2
            // keeps its 96.
            proj.AddAcreageData(2008, 2010);
            Assert.AreEqual(2010, dd.EndYear);
            Assert.AreEqual(50f, Field(d1).acres[2010][1]);
            Assert.AreEqual(96f, Field(d2).acres[2010][1]);
        }

        [Test]
        public void FindEmptyDemands()
        {
            List<string> errors;
            List<Node> nodes;
            RecalculateCIR(out errors, out nodes);
            List<string> messages = new List<string>();
            // The nodes list is replaced with an empty one, so only what FindEmptyDemands adds is
            // checked.
            nodes = new List<Node>();
            proj.FindEmptyDemands(2007, ref messages, ref nodes);
            Assert.AreEqual(new List<string> { "D2 has no demand for 2007" }, messages);
            Assert.AreEqual(new List<Node> { d2 }, nodes);
        }

        [Test]
        public void Reports()
        {
            List<string> errors;
            List<Node> nodes;
            RecalculateCIR(out errors, out nodes);

            string[] acres = Report(delegate(string f) { proj.WriteAcreageReport(f, 2007, 2008); });
            CollectionAssert.IsSubsetOf(new[] { "Crop Acreages", "D1", "Crop\t2007\t2008", "Alfalfa\t96\t96", "D2", "Chile\t96\t96" }, acres);

            string[] soil = Report(proj.WriteSoilReport);
            CollectionAssert.IsSubsetOf(new[] { "Soil Water Holding Capacities", "D1", "AWC Depth (inches/foot)\t1\t2\t3\t4\t5\t6", "\t2\t2\t2\t2\t2\t2" }, soil);

            // figures per day: CIR 1 acre-foot = 0.125 in, ET 0.25 in
            string[] cir = Report(delegate(string f) { proj.WriteCIRReport(f, 2007, 2008, 6, 7, SWAP_Project.CIRMode.CIR, DemandData.Units.Inches, null, true); });
            // 1 acre-foot a day over 96 acres is 12 / 96 = 0.125 in; D2's CIR was left at 0.
            CollectionAssert.IsSubsetOf(new[] { "Crop Irrigation Requirements in Inches", "D1", "Alfalfa\t6\t7", "2007\t0.125\t0.125", "D2", "Chile\t6\t7", "2008\t0\t0" }, cir);
            // Alfalfa's ET of 0.25 in/day on 96 acres is 0.25 × 96 / 12 = 2 acre-feet; the crop
            // filter keeps Chile out.
            string[] et = Report(delegate(string f) { proj.WriteCIRReport(f, 2007, 2008, 1, 12, SWAP_Project.CIRMode.ET, DemandData.Units.AcFt, "Alfalfa", false); });
            CollectionAssert.IsSubsetOf(new[] { "Crop ET in AcFt", "D1", "Alfalfa", "2007\t2", "2008\t2" }, et);
            CollectionAssert.DoesNotContain(et, "Chile");
        }

        [Test]
        public void AcreageGridRowsPastTheFields()
        {
            DemandData dd = (DemandData)d1.NodeData;
            Assert.AreEqual("Alfalfa", dd.GetValue(0, 0));
            // Row 1 lies past the only field, so GetValue returns null and DeleteRow refuses it,
            // while row 0 can be deleted.
            Assert.IsNull(dd.GetValue(1, 0));
            Assert.IsFalse(dd.DeleteRow(1));
            Assert.IsTrue(dd.DeleteRow(0));
            Assert.AreEqual(0, dd.fieldList.Count);
        }
    }
}

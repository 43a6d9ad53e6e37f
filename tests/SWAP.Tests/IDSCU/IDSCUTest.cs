/*
 * Drives the IDSCU steps through the main window and the project. The tests cover writing one .cmn
 * scenario file per demand, loading IDSCU output files into an ET database, mapping IDSCU crop
 * names, computing CIR, and saving and reopening the output list. Each test gets a fresh static
 * project, a shown SWAPForm and a temporary folder, and teardown closes the form and deletes the
 * folder. AddDemand clicks the toolbar's Demand button and treats the last node in NodeList as the
 * new demand. NewETDatabase makes an empty et.mdb in the folder and creates its tables.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using NodeContainer;
using NUnit.Framework;
using SWAP_NG.Data;
using SWAP_NG.Nodes;

namespace SWAP_NG
{
    /// <summary>
    /// The IDSCU hand-off through the main window's handlers: scenario files per demand, and
    /// IDSCU output (North.txt, South.txt here) loaded into an Access ET database (the OleDb
    /// stand-in on an SQLite file made in the test). Needs a display (xvfb-run).
    /// </summary>
    [TestFixture]
    public class IDSCUTest
    {
        SWAPForm form;
        SWAP_Project proj;
        string dir;

        /// <summary>
        /// CallerFilePath supplies this source file's compile-time path, so North.txt and South.txt
        /// are read from next to the source; that path must exist where the tests run.
        /// </summary>
        static string DataDir([CallerFilePath] string source = "")
        {
            return Path.GetDirectoryName(source);
        }

        [SetUp]
        public void SetUp()
        {
            // The form reads the static project, so the project is replaced before the form is
            // created; proj is taken from it afterwards.
            SWAP_Project.self = new SWAP_Project();
            form = new SWAPForm();
            form.Show();
            proj = SWAP_Project.self;
            // A GUID in the folder name keeps each test's files apart.
            dir = Path.Combine(Path.GetTempPath(), "idscu-test-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
        }

        [TearDown]
        public void TearDown()
        {
            form.Close();
            Directory.Delete(dir, true);
        }

        DemandData AddDemand(string name, int startYear, int endYear, params object[] cropsAndAcres)
        {
            // The new demand is taken as the last node in NodeList, so the click must append
            // exactly one node.
            foreach (ToolStripItem item in form.toolStrip.Items)
                if (item.Text == "Demand")
                    item.PerformClick();
            DemandData dd = (DemandData)proj.NodeList[proj.NodeList.Count - 1].NodeData;
            dd.name = name;
            dd.SetInitialPeriod(startYear, endYear);
            // The arguments alternate crop name and acres; the acres must be boxed floats such as
            // 100f, because a boxed int fails the float cast.
            for (int i = 0; i < cropsAndAcres.Length; i += 2)
                dd.AddCrop((string)cropsAndAcres[i], (float)cropsAndAcres[i + 1], false);
            return dd;
        }

        CIR_DB_OLEDB NewETDatabase()
        {
            string path = Path.Combine(dir, "et.mdb");
            // File.Create makes the empty file, and Close releases its handle before the database
            // opens it.
            File.Create(path).Close();
            CIR_DB_OLEDB cir = new CIR_DB_OLEDB();
            cir.db.DBName = path;
            cir.CreateTables();
            return cir;
        }

        [Test]
        public void CreateDatasetsWritesOneScenarioPerDemand()
        {
            AddDemand("North", 2007, 2008, "Alfalfa", 100f, "Corn", 50f);
            AddDemand("South", 2007, 2007, "Alfalfa", 80f);

            // The returned worker is still running, so the loop pumps messages until it finishes
            // and the files are complete before they are read.
            BackgroundWorker bw = form.CreateIDSCUDatasets(dir, "BERN", null, false);
            while (bw.IsBusy)
                Application.DoEvents();

            // North spans 2007 to 2008, so it gets one soil per year and each crop appears once
            // per year at its acres; South's single year gives one soil.
            Assert.AreEqual(new string[] {
                "Modeling area: North 38",
                "  Soil: North soil 1 1",
                "  Soil: North soil 2 1",
                "  Crop: 2007 Alfalfa North soil 1 100",
                "  Crop: 2007 Corn North soil 1 50",
                "  Crop: 2008 Alfalfa North soil 2 100",
                "  Crop: 2008 Corn North soil 2 50",
                "  Station: BERN 1" }, File.ReadAllLines(Path.Combine(dir, "North.cmn")));
            Assert.AreEqual(new string[] {
                "Modeling area: South 38",
                "  Soil: South soil 1 1",
                "  Crop: 2007 Alfalfa South soil 1 80",
                "  Station: BERN 1" }, File.ReadAllLines(Path.Combine(dir, "South.cmn")));
        }

        [Test]
        public void StationsFromETDatabaseAndAllCrops()
        {
            CIR_DB_OLEDB cir = NewETDatabase();
            // Only location 0123 has a station, Bernardo, and only for 2007.
            cir.AddWeatherInfo(cir.CheckAddLocation("0123", "ET Toolbox"), "BERN", "Bernardo", 2007);
            // Only North is tied to that location; South gets no location.
            AddDemand("North", 2007, 2008, "Alfalfa", 100f).AddLocation("0123", 1f, "ET Toolbox");
            AddDemand("South", 2007, 2007, "Corn", 80f);

            List<string> errors = new List<string>();
            List<Node> errorNodes = new List<Node>();
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            // The call succeeds even though two demand-years have no station; those are collected
            // in errors and errorNodes.
            Assert.IsTrue(proj.CreateIDSCUDatasets(bw, dir, new IDSCUReader.IDSCUData(), null, cir, true, ref errors, ref errorNodes));

            // One modeling area per year with a station; every demand crop at 1 acre
            Assert.AreEqual(new string[] {
                "Modeling area: North 2007 38",
                "  Soil: North 2007 soil 1 1",
                "  Crop: 2007 Alfalfa North 2007 soil 1 1",
                "  Crop: 2007 Corn North 2007 soil 1 1",
                "  Station: Bernardo 1" }, File.ReadAllLines(Path.Combine(dir, "North.cmn")));
            // North 2008 and South 2007 have no station, so they appear as errors instead of as
            // modeling areas.
            Assert.AreEqual(new List<string> {
                "Could not find a weather station for demand North for year 2008",
                "Could not find a weather station for demand South for year 2007" }, errors);
            // errorNodes lines up with errors: the second error belongs to South, the second node
            // in the project.
            Assert.AreSame(proj.NodeList[1], errorNodes[1]);
        }

        [Test]
        public void LoadOutputIntoETDatabaseAndComputeCIR()
        {
            CIR_DB_OLEDB cir = NewETDatabase();
            proj.ET_DB = cir;
            // The project lists both Alfalfa and Corn, but only ALFALFA is mapped below, so CORN
            // keeps its IDSCU name.
            proj.cropData.AddCropList(new List<string> { "Alfalfa", "Corn" });
            DemandData north = AddDemand("North", 2007, 2007, "Alfalfa", 100f);
            DemandData south = AddDemand("South", 2007, 2007, "Alfalfa", 80f);

            // Each file gets the demand of the same name in column 1.
            form.AddIDSCUFiles(new string[] { Path.Combine(DataDir(), "North.txt"), Path.Combine(DataDir(), "South.txt") });
            Assert.AreEqual("North", proj.idscuData.GetValue(0, 1));
            Assert.AreEqual("South", proj.idscuData.GetValue(1, 1));
            form.ReadIDSCUCropNames();
            Assert.AreEqual(new string[] { "ALFALFA", "CORN" }, new List<string>(proj.idscuCropConversion.idscuCropList.Keys).ToArray());
            // Row 0 is ALFALFA; mapping it to the project's Alfalfa renames it when the output is
            // loaded.
            proj.idscuCropConversion.SetValue(0, 0, "Alfalfa");
            // on a comma-decimal machine: the files' numbers keep their '.'
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                form.LoadIDSCUOutput();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            DateTime jun2 = new DateTime(2007, 6, 2), jun3 = new DateTime(2007, 6, 3);
            // Alfalfa is stored under its converted name, while CORN stays unconverted.
            Assert.AreEqual(new List<string> { "Alfalfa", "CORN" }, cir.GetCrops("IDSCU", "North"));
            Assert.AreEqual(0.36f, cir.LoadTimeData("North", "IDSCU", 1f, "Alfalfa", 2007, 2007)[jun2], 1e-6);
            Assert.AreEqual(0.18f, cir.LoadTimeData("North", "IDSCU", 1f, "CORN", 2007, 2007)[jun3], 1e-6);
            Assert.AreEqual(0.48f, cir.LoadTimeData("South", "IDSCU", 1f, "Alfalfa", 2007, 2007)[jun2], 1e-6);
            // Effective precipitation: Rain + DeepPerc
            Assert.AreEqual(0.12f, cir.LoadPrecip("North", "IDSCU", 1f, 2007, 2007)[jun3], 1e-6);
            Assert.AreEqual(0.24f, cir.LoadPrecip("South", "IDSCU", 1f, 2007, 2007)[jun2], 1e-6);

            // CIR (acre-feet) = (ET - precip) * acres / 12
            proj.AddLocationToEachDemand(true);
            Assert.AreEqual(2.0f, north.fieldList[0].cir_data[jun2], 1e-4);
            Assert.AreEqual(1.6f, south.fieldList[0].cir_data[jun2], 1e-4);
        }

        [Test]
        public void LoadReplacesOnlyTheIDSCULocation()
        {
            CIR_DB_OLEDB cir = NewETDatabase();
            proj.ET_DB = cir;
            DateTime jun1 = new DateTime(2007, 6, 1);
            // Both rows go in one transaction, and the ET Toolbox and IDSCU locations share the
            // name North.
            cir.StartTransaction();
            cir.AddET(cir.CheckAddLocation("North", "ET Toolbox"), new string[] { "Alfalfa" }, new DateTime[] { jun1 }, new float[] { 0.5f });
            cir.AddET(cir.CheckAddLocation("North", "IDSCU"), new string[] { "Wheat" }, new DateTime[] { jun1 }, new float[] { 0.2f });
            cir.EndTransaction();
            // Set to ET Toolbox so the test can check that the load switches it to IDSCU.
            cir.sourceType = "ET Toolbox";

            form.AddIDSCUFiles(new string[] { Path.Combine(DataDir(), "North.txt") });
            form.LoadIDSCUOutput();

            Assert.AreEqual("IDSCU", cir.sourceType);
            // Wheat is replaced by the file's crops; no conversion is set, so their names stay
            // uppercase.
            Assert.AreEqual(new List<string> { "ALFALFA", "CORN" }, cir.GetCrops("IDSCU", "North"));
            // The ET Toolbox location of the same name keeps its own value.
            Assert.AreEqual(0.5f, cir.LoadTimeData("North", "ET Toolbox", 1f, "Alfalfa", 2007, 2007)[jun1], 1e-6);
        }

        [Test]
        public void OutputListAndCropConversionSaveAndOpen()
        {
            // Paths under /data/idscu are recorded as given, and row 1 is then pointed at demand
            // North.
            form.AddIDSCUFiles(new string[] { "/data/idscu/North.txt", "/data/idscu/South.txt" });
            proj.idscuData.SetValue(1, 1, "North");
            proj.idscuCropConversion.idscuCropList["ALFALFA"] = "Alfalfa";
            proj.idscuCropConversion.idscuCropList["CORN"] = "Corn";
            string fname = Path.Combine(dir, "p.swp");
            Assert.IsTrue(proj.SaveFile(fname));

            // The first File menu item empties the output list, so the rows checked below must
            // come from OpenFile.
            form.fileMenu.DropDownItems[0].PerformClick();
            Assert.AreEqual(0, SWAP_Project.self.idscuData.RowCount);
            Assert.IsTrue(SWAP_Project.self.OpenFile(fname));

            // Read from SWAP_Project.self, which may no longer be the project held in proj.
            IDSCU_Data list = SWAP_Project.self.idscuData;
            Assert.AreEqual(2, list.RowCount);
            Assert.AreEqual("/data/idscu/South.txt", list.GetValue(1, 0));
            Assert.AreEqual("North", list.GetValue(1, 1));
            Assert.AreEqual(new Dictionary<string, string> { { "ALFALFA", "Alfalfa" }, { "CORN", "Corn" } },
                SWAP_Project.self.idscuCropConversion.idscuCropList);
        }
    }
}

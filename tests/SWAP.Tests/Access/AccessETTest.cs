using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using IDS;
using NUnit.Framework;
using SWAP_NG.Data;
using SWAP_NG.Nodes;

namespace SWAP_NG.Access
{
    /// <summary>
    /// An Access ET/CIR database chosen from the main window (CIR_DB_OLEDB on the SQLite
    /// stand-in): its tables, ET and precipitation, and the demands' CIR read from it.
    /// Needs a display (xvfb-run).
    /// </summary>
    [TestFixture]
    public class AccessETTest
    {
        SWAPForm form;
        string dir;

        [SetUp]
        public void SetUp()
        {
            // The project is static and shared, so each test replaces it; the demand test relies
            // on an empty NodeList for the new node to be NodeList[0].
            SWAP_Project.self = new SWAP_Project();
            form = new SWAPForm();
            form.Show();
            // The "N" format gives 32 hex digits with no dashes, so each test gets its own folder
            // and file.
            dir = Path.Combine(Path.GetTempPath(), "SWAP_AccessET_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
        }

        [TearDown]
        public void TearDown()
        {
            form.Close();
            // The recursive delete removes the database file along with the folder.
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Builds a daily TimeData of totals over startYear..endYear, filled with value; the tests
        /// read that value back for 1 July.
        /// </summary>
        static TimeData Daily(int startYear, int endYear, float value)
        {
            TimeData td = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.TOTAL);
            td.SetPeriod(startYear, endYear);
            td.Fill(value, startYear, endYear);
            return td;
        }

        CIR_DB_OLEDB Choose(string path)
        {
            // This replaces SWAP_Project.self.ET_DB with a CIR_DB_OLEDB for the file; the cast
            // below depends on that.
            form.UseAccessETDatabase(path);
            CIR_DB_OLEDB cir = (CIR_DB_OLEDB)SWAP_Project.self.ET_DB;
            // Pumps the message loop until bw finishes, so the database has finished loading
            // before the test uses cir.
            while (cir.bw.IsBusy)
                Application.DoEvents();
            return cir;
        }

        [Test]
        public void ChosenDatabaseStoresETAndFeedsDemandCIR()
        {
            string path = Path.Combine(dir, "et.mdb");
            File.Create(path).Close();
            CIR_DB_OLEDB cir = Choose(path);
            Assert.IsTrue(cir.IsOK());
            cir.StoreTimeData("33x10", "ET Toolbox", "Alfalfa", Daily(2007, 2007, 0.3f));
            cir.StorePrecip("33x10", "ET Toolbox", null, Daily(2007, 2007, 0.1f));

            // Choosing the same file again rereads it, so these checks show that the rows and the
            // source type persisted in the file.
            cir = Choose(path);
            Assert.AreEqual("ET Toolbox", cir.sourceType);
            Assert.AreEqual(new List<string> { "Alfalfa" }, cir.GetCrops());
            Assert.AreEqual(0.3f, cir.LoadTimeData("33x10", 1, "Alfalfa", 2007, 2007)[new DateTime(2007, 7, 1)], 1e-6);
            Assert.AreEqual(0.1f, cir.LoadPrecip("33x10", "ET Toolbox", 1, 2007, 2007)[new DateTime(2007, 7, 1)], 1e-6);

            // Clicking the "Demand" toolbar button adds a demand node; in the new project it is
            // NodeList[0].
            foreach (ToolStripItem item in form.toolStrip.Items)
                if (item.Text == "Demand")
                    item.PerformClick();
            DemandData dd = (DemandData)SWAP_Project.self.NodeList[0].NodeData;
            dd.SetInitialPeriod(2007, 2007);
            DemandData.FieldData fd = dd.AddCrop("Alfalfa", 120, false);
            dd.AddLocation("33x10", 1, "ET Toolbox");
            SWAP_Project.self.cropData.AddCropList(new List<string> { "Alfalfa" });

            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            List<string> errors;
            List<NodeContainer.Node> nodes;
            // The worker is only passed in for progress reports; it is never started, so the
            // recalculation runs on this thread.
            SWAP_Project.self.RecalculateDemandCIR(worker, out errors, out nodes);
            Assert.AreEqual(0, errors.Count);
            // (ET 0.3 in - precip 0.1 in) * 120 acres / 12 = 2 acre-feet a day
            Assert.AreEqual(2f, fd.cir_data[new DateTime(2007, 7, 1)], 1e-4);
        }

        [Test]
        public void StaysOpenAfterTransaction()
        {
            string path = Path.Combine(dir, "et.mdb");
            File.Create(path).Close();
            CIR_DB_OLEDB cir = Choose(path);
            cir.StartTransaction();
            cir.StoreTimeData("33x10", "ET Toolbox", "Alfalfa", Daily(2007, 2007, 0.3f));
            // The load after EndTransaction must still find the stored rows through the same
            // object.
            cir.EndTransaction();
            Assert.IsNotNull(cir.LoadTimeData("33x10", "ET Toolbox", 1, "Alfalfa", 2007, 2007));
        }

        [Test]
        public void SetPeriodDeletesBeforeAndAfter()
        {
            string path = Path.Combine(dir, "et.mdb");
            File.Create(path).Close();
            CIR_DB_OLEDB cir = Choose(path);
            cir.StoreTimeData("33x10", "ET Toolbox", "Alfalfa", Daily(2006, 2008, 0.3f));

            // The stored data covers 2006 to 2008; trimming to 2007 deletes the rows on both
            // sides. Loading with years 0, 0 then returns what is left, which starts and ends in
            // 2007.
            cir.SetPeriod(2007, 2007);
            TimeData left = cir.LoadTimeData("33x10", "ET Toolbox", 1, "Alfalfa", 0, 0);
            Assert.AreEqual(2007, left.StartYear);
            Assert.AreEqual(2007, left.EndYear);
            // years 0 without a location (the crop's average), and for a location without precip
            Assert.AreEqual(2007, cir.LoadTimeData(null, "ET Toolbox", 1, "Alfalfa", 0, 0).StartYear);
            Assert.IsNull(cir.LoadPrecip("33x10", "ET Toolbox", 1, 0, 0));
        }
    }
}

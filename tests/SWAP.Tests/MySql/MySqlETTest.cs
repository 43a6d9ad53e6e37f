/*
 * Runs the MySQL ET database operations against a live server. The tests cover storing and loading
 * ET and precipitation, trimming a location's period, projected ET, loading IDSCU text, demand
 * CIR, copying into an Access file, the editor password prompt and the crop editor. SetUp connects
 * with the editor password, creates the tables and makes two location names carrying a random tag.
 * TearDown deletes both locations under the ET Toolbox source and closes the connection. Daily
 * gives an empty daily series for a range of years, and the two Store helpers write fixed data
 * inside one transaction. DialogAnswerer answers prompts on a timer while a modal call blocks the
 * test.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IDS;
using MySql.Data.MySqlClient;
using NUnit.Framework;
using SWAP_NG.Data;
using SWAP_NG.Editors;
using SWAP_NG.Nodes;

namespace SWAP_NG
{
    /// <summary>
    /// The MySQL ET database jobs against the local MariaDB that .ci/run sets up
    /// (SWAP_NG/db/setup.sql; server and reader password from SWAP_NG's App.config). Each test
    /// stores under two locations of its own, source "ET Toolbox", and deletes them afterwards.
    /// Needs a display (xvfb-run).
    /// </summary>
    [TestFixture]
    public class MySqlETTest
    {
        const string Source = "ET Toolbox";
        CIR_DB_MySQL editor;
        string locA, locB;

        [SetUp]
        public void SetUp()
        {
            SWAP_Project.self = new SWAP_Project();
            editor = new CIR_DB_MySQL();
            // The editor password is set before the open check, so this connection can store and
            // delete; a connection without a password cannot write, as
            // EditorPasswordRefusedThenAccepted shows.
            editor.DB.Password = "editor-pw";
            Assert.IsTrue(editor.db.IsOpen());
            editor.CreateTables();
            // Eight hex characters of a GUID; "Test A " is seven characters long, so
            // locA.Substring(7) gives back the tag, which later tests reuse for other unique
            // names.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            locA = "Test A " + tag;
            locB = "Test B " + tag;
        }

        [TearDown]
        public void TearDown()
        {
            // Deletes only under Source; tests that store under IDSCU or another source clean
            // those up themselves.
            editor.DeleteLocation(Source, locA);
            editor.DeleteLocation(Source, locB);
            editor.DB.mysqlCon.Close();
        }

        static TimeData Daily(int startYear, int endYear)
        {
            TimeData td = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.TOTAL);
            td.SetPeriod(startYear, endYear);
            return td;
        }

        /// <summary>
        /// Alfalfa ET of 0.3 every day of June 2001 and effective precipitation of 0.1 on June 1,
        /// both at locA.
        /// </summary>
        void StoreJune2001()
        {
            TimeData et = Daily(2001, 2001);
            // The loop ends when AddDays reaches 1 July, which gives all 30 days of June.
            for (DateTime d = new DateTime(2001, 6, 1); d.Month == 6; d = d.AddDays(1))
                et[d] = 0.3f;
            TimeData precip = Daily(2001, 2001);
            precip[new DateTime(2001, 6, 1)] = 0.1f;
            editor.StartTransaction();
            editor.StoreTimeData(locA, Source, "Alfalfa", et);
            editor.StorePrecip(locA, Source, null, precip);
            editor.EndTransaction();
        }

        /// <summary>
        /// Alfalfa ET of 0.3 on June 1 of 2001, 2002 and 2003 at locA.
        /// </summary>
        void StoreJune1Of2001To2003()
        {
            TimeData et = Daily(2001, 2003);
            for (int y = 2001; y <= 2003; y++)
                et[new DateTime(y, 6, 1)] = 0.3f;
            editor.StartTransaction();
            editor.StoreTimeData(locA, Source, "Alfalfa", et);
            editor.EndTransaction();
        }

        [Test]
        public void StoreAndLoadETAndPrecip()
        {
            // stored under a culture that writes decimals with a comma
            CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                StoreJune2001();
            }
            finally
            {
                // Restored in finally so the other tests run under the original culture.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
            // precipitation for a location the database doesn't know yet adds it
            TimeData precip = Daily(2001, 2001);
            precip[new DateTime(2001, 7, 4)] = 0.5f;
            TimeData corn = Daily(2001, 2001);
            corn[new DateTime(2001, 6, 15)] = 0.5f;
            editor.StartTransaction();
            // locB gets precipitation only, so it exists as a location but has no ET.
            editor.StorePrecip(locB, Source, null, precip);
            // A second crop for locA, stored separately from the Alfalfa above.
            editor.StoreTimeData(locA, Source, "Corn", corn);
            editor.EndTransaction();

            // A new object with no password set; the asserts show it sees what the editor
            // committed.
            CIR_DB_MySQL reader = new CIR_DB_MySQL();
            Assert.IsTrue(reader.db.Open());
            List<string> locs = reader.GetLocationsBySource(Source);
            Assert.Contains(locA, locs);
            Assert.Contains(locB, locs);
            // Compared in order, so Alfalfa must come before Corn.
            Assert.AreEqual(new List<string> { "Alfalfa", "Corn" }, reader.GetCrops(Source, locA));
            // locA has no crops under another source
            reader.GetLocationsBySource("Other");
            Assert.IsEmpty(reader.GetCrops("Other", locA));
            TimeData et = reader.LoadTimeData(locA, Source, 1, "Alfalfa", 2001, 2001);
            Assert.AreEqual(0.3f, et[new DateTime(2001, 6, 15)], 1e-6);
            // the full range (years 0) of a location with no ET is none
            Assert.IsNull(reader.LoadTimeData(locB, Source, 1, "Alfalfa", 0, 0));
            // GetET is private; Invoke writes its out dictionary back into args[4].
            object[] args = { reader.GetLocID(locA, Source), "Alfalfa", 2001, 2001, null };
            typeof(CIR_DB_MySQL).GetMethod("GetET", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(reader, args);
            Assert.AreEqual(0.3f, ((Dictionary<DateTime, float>)args[4])[new DateTime(2001, 6, 15)], 1e-6);
            Assert.AreEqual(0.1f, reader.LoadPrecip(locA, Source, 1, 2001, 2001)[new DateTime(2001, 6, 1)], 1e-6);
            Assert.AreEqual(0.5f, reader.LoadPrecip(locB, Source, 1, 2001, 2001)[new DateTime(2001, 7, 4)], 1e-6);
            reader.DB.mysqlCon.Close();
        }

        [Test]
        public void SetPeriodKeepsOnlyTheYears()
        {
            StoreJune1Of2001To2003();

            // Keeps only 2002 of the three stored years for locA.
            editor.SetPeriod(locA, 2002, 2002);
            bool[] present;
            // present has one entry per year from 2001 to 2003, and only 2002 still holds ET.
            editor.LoadTimeData(locA, Source, 1, "Alfalfa", 2001, 2003, out present);
            Assert.AreEqual(new bool[] { false, true, false }, present);
        }

        [Test]
        public void BuildProjectedETKeepsAnotherSourcesStart()
        {
            StoreJune1Of2001To2003();
            // Substring(7) drops "Test A ", so the other source is "Other " plus this run's tag.
            string other = "Other " + locA.Substring(7);
            try
            {
                // another source projected from 2002 on, then this source from 2003 on
                editor.sourceType = other;
                editor.BuildProjectedET(TimeData.ForecastEnum.FORECAST_GIVEN_YEAR, new List<int> { 2001 }, 2002, 1);
                editor.sourceType = Source;
                editor.BuildProjectedET(TimeData.ForecastEnum.FORECAST_GIVEN_YEAR, new List<int> { 2001 }, 2003, 1);
                // 2002 comes before this source's own 2003 start, and it still reads 0.3 after the
                // other source's projection from 2002.
                Assert.AreEqual(0.3f, editor.LoadTimeData(locA, Source, 1, "Alfalfa", 2002, 2002)[new DateTime(2002, 6, 1)], 1e-6);
            }
            finally
            {
                // Both sources' projections are deleted whether or not the assert passed,
                // switching sourceType for each in turn.
                editor.sourceType = other;
                editor.DeleteProjectedET();
                editor.sourceType = Source;
                editor.DeleteProjectedET();
            }
        }

        [Test]
        public void LoadIDSCUOutputKeepsEveryDay()
        {
            string file = Path.GetTempFileName();
            // Two IDSCU rows led by day of year, month and day (152 is 1 June in 2001); the value
            // read back for 2 June, 0.30, is the eighth field of its row.
            File.WriteAllLines(file, new string[] {
                "  Area (acres) =   100.00  ALFALFA    Year = 2001",
                "  152   6   1  0.40  1.00  0.90  0.90  0.36  2.00  0.00  0.00  0.00",
                "  153   6   2  0.40  1.00  0.90  0.90  0.30  2.00  0.12  0.00  0.00" });
            try
            {
                // using closes the file before finally deletes it.
                using (StreamReader sr = new StreamReader(file))
                    editor.LoadIDSCU(locA, sr, false);
                Assert.AreEqual(0.30f, editor.LoadTimeData(locA, "IDSCU", 1, "ALFALFA", 2001, 2001)[new DateTime(2001, 6, 2)], 1e-6);
            }
            finally
            {
                // TearDown deletes only ET Toolbox locations, so the IDSCU one is removed here.
                editor.DeleteLocation("IDSCU", locA);
                File.Delete(file);
            }
        }

        [Test]
        public void ChosenETDatabaseGivesDemandCIR()
        {
            StoreJune2001();
            SWAPForm form = new SWAPForm();
            CIR_DB_MySQL cir = new CIR_DB_MySQL();
            Assert.IsTrue(cir.db.Open());
            // Choosing the database starts a cache job on cir.bw, and the loop waits for it before
            // GetCrops is called.
            form.UseETDatabase(cir);
            // the crop list the crop editor offers, once the cache is built
            while (cir.bw.IsBusy)
                Application.DoEvents();
            Assert.Contains("Alfalfa", cir.GetCrops());
            SWAP_Project proj = SWAP_Project.self;
            proj.cropData.cropList.Add(new CropData.CropItem("Alfalfa", 1f, 5f, 60, 50f));
            foreach (ToolStripItem item in form.toolStrip.Items)
                if (item.Text == "Demand")
                    item.PerformClick();
            DemandData dd = (DemandData)proj.DemandNodes[0].NodeData;
            dd.SetInitialPeriod(2001, 2001);
            // 120 acres divided by 12 inches to the foot gives the factor 10 used in the asserts
            // below.
            dd.AddCrop("Alfalfa", 120f, false);
            dd.AddLocation(locA, 1f, Source);

            List<string> errors;
            List<NodeContainer.Node> nodes;
            proj.RecalculateDemandCIR(new BackgroundWorker { WorkerReportsProgress = true }, out errors, out nodes);
            // After the recalculation, the project's ET database is set to the demand location's
            // source.
            Assert.AreEqual(Source, proj.ET_DB.sourceType);
            Assert.IsEmpty(errors);
            // (ET - precipitation) * acres / 12, in acre-feet
            Assert.AreEqual((0.3f - 0.1f) * 10, dd.fieldList[0].cir_data[new DateTime(2001, 6, 1)], 1e-4);
            Assert.AreEqual(0.3f * 10, dd.fieldList[0].cir_data[new DateTime(2001, 6, 2)], 1e-4);
            form.Close();
        }

        [Test]
        public void SaveToDatabaseCopiesIntoAccess()
        {
            StoreJune2001();
            string path = Path.GetTempFileName();
            // Copies locA's 2001 data into a new Access file at path and returns that database
            // still open, which is why it is closed before the file is deleted.
            CIR_DB_OLEDB copy = SWAP_Project.self.SaveToDatabase(new BackgroundWorker { WorkerReportsProgress = true }, path,
                new List<string> { locA }, new List<int> { 2001 });
            Assert.AreEqual(0.3f, copy.LoadTimeData(locA, Source, 1, "Alfalfa", 2001, 2001)[new DateTime(2001, 6, 15)], 1e-6);
            Assert.AreEqual(0.1f, copy.LoadPrecip(locA, Source, 1, 2001, 2001)[new DateTime(2001, 6, 1)], 1e-6);
            copy.OLEDB.accessCon.Close();
            File.Delete(path);
        }

        [Test]
        public void EditorPasswordRefusedThenAccepted()
        {
            CIR_DB_MySQL cir = new CIR_DB_MySQL();
            Assert.IsTrue(cir.db.Open());
            // The wrong password makes the login fail; the answerer closes the resulting message
            // box and records its caption.
            using (DialogAnswerer answer = new DialogAnswerer("wrong"))
            {
                Assert.IsFalse(SWAP_Project.self.SetPasswordIfNeeded(cir.DB));
                Assert.AreEqual(new List<string> { "User swap_edit failed to log in." }, answer.captions);
            }
            // back on the reader, which may not write
            Assert.IsTrue(cir.db.IsOpen());
            Assert.IsNull(cir.DB.Password);
            // With the password back to null, a transaction fails with MySqlException.
            Assert.Throws<MySqlException>(delegate { cir.StartTransaction(); });

            using (DialogAnswerer answer = new DialogAnswerer("editor-pw"))
                Assert.IsTrue(SWAP_Project.self.SetPasswordIfNeeded(cir.DB));
            TimeData et = Daily(2001, 2001);
            et[new DateTime(2001, 6, 1)] = 0.3f;
            cir.StartTransaction();
            cir.StoreTimeData(locA, Source, "Alfalfa", et);
            cir.EndTransaction();
            // Read back through SetUp's editor connection.
            Assert.AreEqual(0.3f, editor.LoadTimeData(locA, Source, 1, "Alfalfa", 2001, 2001)[new DateTime(2001, 6, 1)], 1e-6);
            cir.DB.mysqlCon.Close();
        }

        [Test]
        public void CropEditorLoadsAndSavesMySqlCrops()
        {
            // a crop of the ET table, with values in the project only
            string crop = "Test " + locA.Substring(7);
            editor.StartTransaction();
            editor.StoreTimeData(locA, Source, crop, Daily(2001, 2001));
            editor.EndTransaction();
            CropData.CropItem item = new CropData.CropItem(crop, 1.5f, 4f, 70, 45f);
            SWAP_Project.self.cropData.cropList.Add(item);
            CropEditor ce = new CropEditor(SWAP_Project.self);
            ce.Show();
            ComboBox cmb = (ComboBox)ce.Controls.Find("cmbDatabasePath", true)[0];
            // The first entry is the MySQL crop database; selecting it brings up the password
            // prompt that the answerer fills in.
            Assert.AreEqual("BRIRIFEN ET Database", cmb.Items[0]);
            List<CropData.CropItem> saved = null;
            try
            {
                using (new DialogAnswerer("editor-pw"))
                    cmb.SelectedIndex = 0;
                // Snapshots the crop table before the save below, so finally can put it back.
                saved = CropRows();
                // After the database is selected, the project still holds its own crop item, whose
                // values were never in the table.
                Assert.Contains(item, SWAP_Project.self.cropData.cropList);
                // Only MAD changes, from 45 to 55.
                item.mad = 55f;
                using (new DialogAnswerer("editor-pw"))
                    ((Button)ce.Controls.Find("bCropSaveToDB", true)[0]).PerformClick();

                CropData loaded = new CropData();
                loaded.UpdateCrops(SWAP_Project.self.CropData_DB);
                CropData.CropItem ci = loaded.cropList.Find(delegate(CropData.CropItem c) { return c.name == crop; });
                // Reloaded from CropData_DB, the crop has the same depths and days and the new
                // MAD.
                Assert.AreEqual(new object[] { 1.5f, 4f, 70, 55f }, new object[] { ci.initdepth, ci.maxdepth, ci.fullcover, ci.mad });
            }
            finally
            {
                // saved is null when the test failed before the snapshot, and then nothing is
                // restored.
                if (saved != null)
                {
                    ((IMYSQLDB)SWAP_Project.self.CropData_DB.db).Password = "editor-pw";
                    SWAP_Project.self.CropData_DB.StoreCrops(saved);
                }
                ce.Dispose();
            }
        }

        /// <summary>
        /// The rows of the crop table as they are, to put back after the test.
        /// </summary>
        List<CropData.CropItem> CropRows()
        {
            List<CropData.CropItem> rows = new List<CropData.CropItem>();
            MySqlCommand cmd = editor.DB.mysqlCon.CreateCommand();
            // Each row is read with fixed casts: float, float, int and float, in the order of the
            // CropItem constructor.
            cmd.CommandText = "SELECT * FROM `crop data`";
            using (MySqlDataReader rdr = cmd.ExecuteReader())
                while (rdr.Read())
                    rows.Add(new CropData.CropItem((string)rdr["Crop Name"], (float)rdr["Min Root Depth"], (float)rdr["Max Root Depth"],
                        (int)rdr["Days To Full Cover"], (float)rdr["MAD"]));
            return rows;
        }

        /// <summary>
        /// While alive, types text into the password prompt (TextEntry) and presses OK, and closes
        /// message boxes, noting their captions.
        /// </summary>
        class DialogAnswerer : IDisposable
        {
            /// <summary>
            /// A Windows Forms timer ticks on the UI thread, so it keeps running inside a modal
            /// dialog's message loop and can reach the dialog.
            /// </summary>
            readonly Timer timer = new Timer { Interval = 50 };
            public List<string> captions = new List<string>();

            public DialogAnswerer(string text)
            {
                timer.Tick += delegate
                {
                    // The open forms are copied to a list first, because closing one changes
                    // Application.OpenForms while the loop runs.
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        // Hidden forms are skipped, so a prompt that has already been answered is
                        // not answered again.
                        if (!f.Visible)
                            continue;
                        if (f is TextEntry)
                        {
                            ((TextEntry)f).txtEntry.Text = text;
                            // Setting DialogResult on a modal form closes it with OK, as pressing
                            // the button would.
                            f.DialogResult = DialogResult.OK;
                        }
                        else if (f.GetType().Name == "MessageBoxForm")
                        {
                            // Message boxes are recognised by the type name of their form; each
                            // caption is recorded before the box is closed.
                            captions.Add(f.Text);
                            f.Close();
                        }
                    }
                };
                timer.Start();
            }

            public void Dispose()
            {
                // Disposing stops the timer, so dialogs shown later are left alone.
                timer.Dispose();
            }
        }
    }
}

/*
 * Tests the ET Toolbox imports into a temporary ET database, using a local HTTP server that serves
 * the stubs/web tree. The one-time setup probes the ETToolboxUrl setting and starts a python3
 * http.server on that port only when nothing answers. The one-time teardown kills only a server
 * that setup started. Each test gets a fresh temporary database with its tables created and its
 * source type set, and teardown closes the connection before deleting the file. The ET and Precip
 * helpers read one day back from the stored data, and Wait pumps the message loop until a
 * BackgroundWorker finishes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using IDS;
using NUnit.Framework;
using SWAP_NG.Data;

namespace SWAP_NG
{
    /// <summary>
    /// ET Toolbox jobs on an Access (SQLite) ET database made per test, against the web stand-in
    /// (stubs/web) at the App.config addresses: started here unless something already answers.
    /// </summary>
    [TestFixture]
    public class ETToolboxTest
    {
        /// <summary>
        /// Static so the one-time setup and teardown share it; it stays null when a running server
        /// already answered the probe, so teardown then kills nothing.
        /// </summary>
        static Process server;
        string dbFile;
        CIR_DB_OLEDB db;

        static string StubsWeb()
        {
            // Walks up the parent folders from the test directory until one contains stubs/web, so
            // the tests find the tree from any build output depth beneath it.
            DirectoryInfo d = new DirectoryInfo(TestContext.CurrentContext.TestDirectory);
            while (!Directory.Exists(Path.Combine(d.FullName, "stubs", "web")))
                d = d.Parent;
            return Path.Combine(d.FullName, "stubs", "web");
        }

        /// <summary>
        /// Any WebException counts as not answering, whether the connection was refused or the
        /// server returned an error status; other exception types propagate.
        /// </summary>
        static bool Answers(string url)
        {
            try
            {
                WebRequest.Create(url).GetResponse().Close();
                return true;
            }
            catch (WebException)
            {
                return false;
            }
        }

        [OneTimeSetUp]
        public void StartWebStandIn()
        {
            // The file path is appended directly to the setting, so the configured URL must end
            // with a slash.
            string probe = ConfigurationManager.AppSettings["ETToolboxUrl"] + "qpe/REA1.ettool";
            if (Answers(probe))
                return;
            // Serves stubs/web on the probe URL's port, bound to loopback only; standard error is
            // redirected rather than shared with the test run's console.
            server = Process.Start(new ProcessStartInfo("python3", "-m http.server " + new Uri(probe).Port +
                " --bind 127.0.0.1 --directory \"" + StubsWeb() + "\"") { UseShellExecute = false, RedirectStandardError = true });
            // Polls at most 50 times, 200 ms apart, which is about ten seconds; if the server
            // never answers, setup still returns and the tests fail at their downloads.
            for (int i = 0; i < 50 && !Answers(probe); i++)
                Thread.Sleep(200);
        }

        [OneTimeTearDown]
        public void StopWebStandIn()
        {
            if (server != null)
                server.Kill();
        }

        [SetUp]
        public void SetUp()
        {
            // GetTempFileName creates an empty file, and the database and its tables are then
            // created in it.
            dbFile = Path.GetTempFileName();
            db = new CIR_DB_OLEDB();
            db.db.DBName = dbFile;
            db.CreateTables();
            db.sourceType = "ET Toolbox";
        }

        [TearDown]
        public void TearDown()
        {
            // The connection is closed first so the file is no longer held open when it is
            // deleted.
            db.OLEDB.accessCon.Close();
            File.Delete(dbFile);
        }

        /// <summary>
        /// Loads the whole calendar year for one crop and picks one date, so each assertion checks
        /// a single stored daily value.
        /// </summary>
        float ET(string loc, string crop, int year, int month, int day)
        {
            return db.LoadTimeData(loc, "ET Toolbox", 1, crop, year, year)[new DateTime(year, month, day)];
        }

        float Precip(string loc, int year, int month, int day)
        {
            return db.LoadPrecip(loc, "ET Toolbox", 1, year, year)[new DateTime(year, month, day)];
        }

        /// <summary>
        /// Calls DoEvents while polling so that completion and progress callbacks posted to this
        /// thread's message loop can run and IsBusy can clear.
        /// </summary>
        static void Wait(BackgroundWorker bw)
        {
            while (bw.IsBusy)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        static BackgroundWorker Worker()
        {
            // The import jobs report progress, and BackgroundWorker.ReportProgress throws when
            // WorkerReportsProgress is false.
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            return bw;
        }

        [Test]
        public void LoadFromWebForReachYearAndAllReaches()
        {
            // The form works through the static project instance, so a new instance is set before
            // the form is built.
            SWAP_Project.self = new SWAP_Project();
            SWAPForm form = new SWAPForm();
            // With an empty source type, choosing the database caches an empty source, so the web
            // job below must rebuild that cache.
            db.sourceType = "";
            form.UseETDatabase(db);
            // The cache job that the database choice starts must finish before the web load
            // begins.
            Wait(db.bw);
            Wait(form.LoadETToolboxFromWeb("1", 2007));
            // the job rebuilds what choosing the (then empty) database cached: its source
            Assert.IsTrue(db.LocationHasET("033x10"));
            CollectionAssert.AreEquivalent(new string[] { "033x10", "033x11" }, db.GetLocationsBySource("ET Toolbox"));
            // acre-feet over the column's acres, in inches
            Assert.AreEqual(7.21 / 350.5 * 12, ET("033x10", "Alfalfa", 2007, 5, 1), 1e-4);
            Assert.AreEqual(0.58 / 45.5 * 12, ET("033x11", "Chili", 2007, 5, 1), 1e-4);
            Assert.AreEqual(0.42, Precip("033x10", 2007, 5, 10), 1e-4);
            Assert.AreEqual("Bernardo", db.GetWeatherStationForLocation("033x11", 2007));
            form.Close();

            // all reaches: the eight projected-data files (ReadWeb's connections must be freed)
            db.ReadWeb("", 0, null, null, new ETT_Data());
            // Ten locations in all once the projected files are added to the two from reach 1.
            Assert.AreEqual(10, db.GetLocationsBySource("ET Toolbox").Count);
            // "43x3": a two-digit number before the 'x' gets a leading 0
            Assert.AreEqual(4.30 / 180.0 * 12, ET("043x3", "Alfalfa", 2008, 6, 9), 1e-4);
            // 1.25 inches of rain: effective precipitation is capped at 1 inch
            Assert.AreEqual(1.0f, Precip("033x10", 2008, 6, 4));
            Assert.AreEqual(1.98 / 120.0 * 12, ET("033x10", "Pasture", 2007, 5, 1), 1e-4);
        }

        [Test]
        public void ReadWebSkipsYearsTheServerLacks()
        {
            // The server has no 2009 data, so the load adds nothing rather than failing.
            db.ReadWeb("1", 2009, null, null, new ETT_Data());
            Assert.AreEqual(0, db.GetLocationsBySource("ET Toolbox").Count);
        }

        /// <summary>
        /// Two years of reach 1 saved as REA1.ettool.&lt;year&gt;, and reach 2, in one folder.
        /// </summary>
        string HistoricalFolder()
        {
            // A GUID in the folder name keeps repeated or parallel runs from sharing files.
            string dir = Path.Combine(Path.GetTempPath(), "SWAP_ETT_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string ettool = Path.Combine(StubsWeb(), "ettool-data", "ettool");
            // The stub files are copied out of the per-year folders into one flat folder, with the
            // year appended to each name.
            File.Copy(Path.Combine(ettool, "2007", "REA1.ettool"), Path.Combine(dir, "REA1.ettool.2007"));
            File.Copy(Path.Combine(ettool, "2008", "REA1.ettool"), Path.Combine(dir, "REA1.ettool.2008"));
            File.Copy(Path.Combine(ettool, "2007", "REA2.ettool"), Path.Combine(dir, "REA2.ettool.2007"));
            return dir;
        }

        [Test]
        public void ReadHistoricalLoadsEveryFileOfTheReach()
        {
            string dir = HistoricalFolder();
            // on a comma-decimal machine: the files' and the database's numbers keep their '.'
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The original culture is restored in finally, so a failing read cannot leave later
            // tests running under de-DE.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                db.ReadHistorical(dir, "1", Worker(), null, new ETT_Data());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            // The folder is deleted before the asserts, so every value below must come from the
            // database.
            Directory.Delete(dir, true);
            CollectionAssert.AreEquivalent(new string[] { "033x10", "033x11" }, db.GetLocationsBySource("ET Toolbox"));
            // AreEqual, not AreEquivalent, so the crops must come back in exactly this order.
            CollectionAssert.AreEqual(new string[] { "Alfalfa", "Chili", "Orchard" }, db.GetCrops("033x11"));
            Assert.AreEqual(7.21 / 350.5 * 12, ET("033x10", "Alfalfa", 2007, 5, 1), 1e-4);
            // The same day a year later gives 7.15 / 350.5 * 12, about 0.2448, which shows that
            // the 2008 file was read as well.
            Assert.AreEqual(7.15 / 350.5 * 12, ET("033x10", "Alfalfa", 2008, 5, 1), 1e-4);
            // forecast row "F 522 8.09 2.21": ET columns right after the date, no precipitation
            Assert.AreEqual(2.21 / 120.0 * 12, ET("033x10", "Pasture", 2008, 5, 22), 1e-4);
            Assert.AreEqual(0, Precip("033x10", 2008, 5, 22));
            Assert.AreEqual("Bernardo", db.GetWeatherStationForLocation("033x10", 2008));
        }

        [TestCase(TimeData.ForecastEnum.FORECAST_AVERAGE)]
        [TestCase(TimeData.ForecastEnum.FORECAST_HISTORICAL)]
        [TestCase(TimeData.ForecastEnum.FORECAST_GIVEN_YEAR)]
        public void BuildProjectedETFromHistoricalYears(TimeData.ForecastEnum mode)
        {
            string dir = HistoricalFolder();
            db.ReadHistorical(dir, "1", Worker(), null, new ETT_Data());
            Directory.Delete(dir, true);
            db.ClearCache();
            // another source projected from 2008 on: its start is not this source's
            db.sourceType = "IDSCU";
            // This runs first, so the ET Toolbox projection below must keep its own start year,
            // 2012, rather than the 2008 given here.
            db.BuildProjectedET(mode, new List<int> { 2007 }, 2008, 1);
            db.sourceType = "ET Toolbox";
            // Projects from 2012 using 2007 and 2008 as the historical years.
            db.BuildProjectedET(mode, new List<int> { 2007, 2008 }, 2012, 2);

            float et2007 = ET("033x11", "Chili", 2007, 5, 3), et2008 = ET("033x11", "Chili", 2008, 5, 3);
            float projected = ET("033x11", "Chili", 2012, 5, 3);
            if (mode == TimeData.ForecastEnum.FORECAST_AVERAGE)
            {
                // For example, 0.20 in 2007 and 0.24 in 2008 would give 0.22 in 2012.
                Assert.AreEqual((et2007 + et2008) / 2, projected, 1e-5);
                // a day only 2008 has (its forecast) averages over that year alone
                Assert.AreEqual(ET("033x11", "Chili", 2008, 5, 22), ET("033x11", "Chili", 2012, 5, 22), 1e-5);
            }
            else
                // rotating starts with, and stair-step keeps, the first historical year
                Assert.AreEqual(et2007, projected, 1e-5);
            // 29 February, which 2007 lacks
            Assert.AreEqual(0, ET("033x11", "Chili", 2012, 2, 29));
            // Precipitation is projected as well: in all three modes, 10 May 2012 equals 10 May
            // 2007.
            Assert.AreEqual(Precip("033x10", 2007, 5, 10), Precip("033x10", 2012, 5, 10), 1e-5);
            DateTime? start, end;
            // The projected period starts at this source's 2012, and the historical period ends on
            // the day before it.
            db.GetProjectedPOR(out start, out end);
            Assert.AreEqual(new DateTime(2012, 1, 1), start);
            db.GetHistoricalPOR(out start, out end);
            Assert.AreEqual(new DateTime(2011, 12, 31), end);
        }

        [Test]
        public void WeatherStationCodes()
        {
            // The codes come back in a SortedDictionary, so both the keys and the values compared
            // are in alphabetical key order.
            SortedDictionary<string, string> codes = new SWAP_Project().LoadETTWeatherCodes();
            CollectionAssert.AreEqual(new string[] { "Bernardo NM", "Socorro NM" }, codes.Keys);
            CollectionAssert.AreEqual(new string[] { "bern", "soco" }, codes.Values);
        }
    }
}

/*
 * Drives the Schedule menu items on the canal network built by ScheduleNetwork and checks what the
 * scheduler dialog, its grids, graphs, exports and message boxes show. Before each test, every
 * open form is disposed, and a new project, window and network are made. Tests act as a user
 * would: controls are found by name and buttons are clicked. The test pumps the message loop until
 * a progress dialog hides or a flag is set, and dialogs that would block are answered by a timer
 * that fires inside their own modal loop. Expected numbers are traced from the network's
 * capacities, the 1 % per mile loss over 2 miles, the gage flows and the crop demand.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using IDS;
using NUnit.Framework;
using SWAP_NG.Data;
using SWAP_NG.Editors;
using SWAP_NG.Miscellaneous;
using SWAP_NG.MiscForms;

namespace SWAP_NG
{
    /// <summary>
    /// The Schedule menu on the network of ScheduleNetwork: the scheduler (RunDlg) runs, views,
    /// edits, graphs and exports; Generate Schedules; the feasibility probe; Test GLPK. Needs a
    /// display (xvfb-run).
    /// </summary>
    [TestFixture]
    public class ScheduleTest
    {
        SWAPForm form;
        ScheduleNetwork net;
        RunDlg dlg;
        /// <summary>
        /// First day of the season the runs cover. A date's column index is its day count from
        /// here: 3/1 is 0 and 6/19 is 110. Grid columns are one higher because of the name column.
        /// </summary>
        static readonly DateTime start = new DateTime(2010, 3, 1);

        [SetUp]
        public void SetUp()
        {
            TearDown(); // forms left open by other fixtures would be taken for this run's
            // Set before the form is built, so the window and the network attach to this fresh
            // project.
            SWAP_Project.self = new SWAP_Project();
            form = new SWAPForm();
            form.Show();
            net = new ScheduleNetwork(form);
        }

        [TearDown]
        public void TearDown()
        {
            // The list is copied first because disposing a form takes it out of OpenForms while
            // that collection would still be enumerated.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                f.Dispose();
        }

        /// <summary>
        /// Keeps the UI thread handling queued messages until done returns true, checking every 5
        /// ms. It fails the test once 60 seconds have passed.
        /// </summary>
        static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!done())
            {
                Assert.Less(DateTime.Now, end, "timed out");
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Acts on the first visible form that matches once it shows; a modal dialog's own message
        /// loop runs the timer.
        /// </summary>
        static void WhenShown(Func<Form, bool> match, Action<Form> act)
        {
            // Polls every 50 ms. The timer is stopped before act runs, so act fires at most once
            // even when act itself opens another modal loop that keeps ticking timers.
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 50 };
            t.Tick += delegate
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && match(x));
                if (f != null)
                {
                    t.Stop();
                    act(f);
                }
            };
            t.Start();
        }

        static T Ctl<T>(Control parent, string name) where T : Control
        {
            // Searches the whole control tree under parent and takes the first match. With no
            // match, indexing the empty array throws.
            return (T)parent.Controls.Find(name, true)[0];
        }

        void Menu(string text)
        {
            // Clicks every Schedule menu item with exactly this text, accelerator ampersand
            // included.
            foreach (ToolStripItem item in form.scheduleMenu.DropDownItems)
                if (item.Text == text)
                    item.PerformClick();
        }

        RunDlg OpenScheduler()
        {
            Menu("&Scheduler...");
            // Reads the form's dialog field after the click. After File > New, this returns a
            // different dialog from before.
            return form.runDlg;
        }

        /// <summary>
        /// Runs the season 3/1-10/31 2010 in the given mode and waits for the progress dialog to go.
        /// </summary>
        void Run(string mode)
        {
            Ctl<ComboBox>(dlg, "cmbMode").SelectedItem = mode;
            Ctl<Button>(dlg, "bRun").PerformClick();
            // Waits on the first ProgressDlg in OpenForms, which must already exist when the click
            // returns. The run counts as done once that dialog is hidden.
            Pump(() => !Application.OpenForms.OfType<ProgressDlg>().First().Visible);
        }

        void View(RunDlg.RunDataEnum view)
        {
            // The view combo's indices are taken to follow the enum's order.
            Ctl<ComboBox>(dlg, "cmbViewMode").SelectedIndex = (int)view;
        }

        int Row(string name)
        {
            // Searches the dialog's data rows, which have no header, so grid access elsewhere adds
            // 1 to the result.
            for (int r = 0; r < dlg.RowCount; r++)
                if ((string)dlg.GetRowName(r) == name)
                    return r;
            Assert.Fail("no row " + name);
            return -1;
        }

        float Value(string row, DateTime d)
        {
            return (float)dlg.GetValue(Row(row), (d - start).Days);
        }

        IDSGrid Grid()
        {
            return Ctl<IDSGrid>(dlg, "grdRun");
        }

        /// <summary>
        /// The CSV files the Excel stand-in writes for the workbooks export shows.
        /// </summary>
        static List<string> NewCsvFiles(Action export)
        {
            // Exports are looked for as Book*.csv in a SWAP_Excel folder under the temp path.
            string folder = Path.Combine(Path.GetTempPath(), "SWAP_Excel");
            Directory.CreateDirectory(folder);
            // Each existing file's write time is noted. A file then counts as new if it appeared
            // or if its write time changed, which catches a rewrite under an old name.
            Dictionary<string, DateTime> before = Directory.GetFiles(folder, "Book*.csv").ToDictionary(f => f, File.GetLastWriteTime);
            export();
            // Gives the files time to be written before the folder is listed again.
            Thread.Sleep(1500);
            return Directory.GetFiles(folder, "Book*.csv").Where(f => !before.ContainsKey(f) || File.GetLastWriteTime(f) != before[f]).ToList();
        }

        [Test]
        public void OperationalAndPlanningRuns()
        {
            dlg = OpenScheduler();
            Assert.IsTrue(dlg.Visible);
            Assert.AreEqual(2010, Ctl<ComboBox>(dlg, "cmbYear").SelectedItem);

            Run("Operations");
            View(RunDlg.RunDataEnum.FLOW);
            // three rows for each inflow (River, Drain), then the four streams
            Assert.AreEqual(10, dlg.RowCount);
            DateTime june19 = new DateTime(2010, 6, 19);
            // 6/19 falls after 6/15, so the gage reads 12 cfs.
            Assert.AreEqual(12f, Value("Actual Inflow in River", june19));
            float maxDrawn = 0;
            for (DateTime d = start; d <= new DateTime(2010, 10, 31); d = d.AddDays(1))
            {
                // the LP keeps the river's outflow within the gage and Lat A's canal within 8 cfs
                // less 2 miles at 1 %/mile; Lat A diverts what reaches it
                float outflow = Value("Required Inflow in River", d);
                Assert.LessOrEqual(outflow, net.river.Data.GetInflow(d) + 1e-3f);
                maxDrawn = Math.Max(maxDrawn, outflow);
                float latA = Value("Lat A: Lat A", d);
                // 8 cfs less 1 % per mile for two miles is 8 × 0.99 × 0.99 = 7.8408. The 1e-3
                // margin allows for solver rounding.
                Assert.LessOrEqual(latA, 8 * 0.99f * 0.99f + 1e-3f);
                // The grid value must match the one written back into Lat A's data for that day.
                Assert.AreEqual(latA, net.latA.Data.GetParam(StreamData.StreamDataEnum.FlowToIrrigation, d), 1e-3f);
            }
            // With only 12 cfs at the gage, Lat A's limit is what binds on 6/19.
            Assert.AreEqual(8 * 0.99f * 0.99f, Value("Lat A: Lat A", june19), 1e-3f);
            View(RunDlg.RunDataEnum.FLOW_TO_IRR);
            Assert.AreEqual(0f, Value("Main: Check B", june19), "12 cfs at the gage leave nothing for Check B");
            View(RunDlg.RunDataEnum.NIR);
            // Farm A's net demand on 7/1 is 120 × 0.25 / 12 = 2.5, the daily CIR stored by
            // ScheduleNetwork.
            Assert.AreEqual(120 * 0.25f / 12, Value("Lat A: Lat A", new DateTime(2010, 7, 1)), 1e-4f);

            // Lat A's application loss returns through Drain over the next two days, 60 % then 40 %
            DateTime first = start;
            // Finds the first day, counting from 3/1, on which Lat A has an application loss.
            while (net.latA.Data.GetParam(StreamData.StreamDataEnum.AppLossFlow, first) == 0)
                first = first.AddDays(1);
            // Only RFperc percent of the loss returns. The drain passes 60 % of that on the
            // following day.
            float loss = net.latA.Data.GetParam(StreamData.StreamDataEnum.AppLossFlow, first) * net.proj.RFperc / 100;
            Assert.AreEqual(0.6f * loss, net.drain.Data.tdArray[0][first.AddDays(1)], 1e-4f);

            // planning ignores the gage: both canals are served on 6/19
            Run("Planning");
            View(RunDlg.RunDataEnum.FLOW);
            Assert.AreEqual(6, dlg.RowCount);
            // Check B's 10 cfs is grossed up for its 2-mile link and Lat A's 8 is added as is: 10
            // / 0.99 / 0.99 + 8 ≈ 18.203.
            Assert.AreEqual(10f / 0.99f / 0.99f + 8, Value("Required Inflow in River", june19), 1e-3f);
            View(RunDlg.RunDataEnum.FLOW_TO_IRR);
            Assert.AreEqual(10f, Value("Main: Check B", june19), 1e-3f);

            // Graph on Seasonal Totals: per statistic, a bar set for each selected row, in its unit
            View(RunDlg.RunDataEnum.STATS);
            // Selects grid rows 2 and 3 across columns 0 to 8: the name column plus eight
            // statistics, which gives eight graphs.
            Grid().Selection.SelectRange(new SourceGrid.Range(2, 0, 3, 8), true);
            Ctl<Button>(dlg, "bGraph").PerformClick();
            List<GraphData> graphs = Application.OpenForms.OfType<GraphForm>().Single().GraphDataList;
            CollectionAssert.AreEqual(new[] { "Days", "Days", "CFS", "Days", "%", "Ac-Ft", "Ac-Ft", "Acreage" }, graphs.Select(g => g.ytitle));
            // The last graph's second bar set belongs to grid row 3, so its first point is that
            // row's value in column 8.
            Assert.AreEqual(Grid()[3, 8].Value, graphs[7].SetDataList[1].PPL[0].Y);
        }

        [Test]
        public void FailedDayIsMarkedOnItsColumn()
        {
            dlg = OpenScheduler();
            // bounds 0..-1 make the first day's LP fail, which ends the run
            net.mainToCheckB.inflowMax = -1;
            Run("Operations");
            View(RunDlg.RunDataEnum.CURRENTCOND);
            int row = Row("Lat A: Lat A");
            // Column 0, the failed first day, is red. Column 59 (3/1's DayOfYear 60 less 1) is
            // later and stays black.
            Assert.AreEqual(Color.Red, dlg.GetFGColor(row, 0));
            Assert.AreEqual(Color.Black, dlg.GetFGColor(row, start.DayOfYear - 1));
        }

        [Test]
        public void ViewsUnitsPrecisionSystemAndOutputByDay()
        {
            dlg = OpenScheduler();
            Run("Operations");
            // Every view must yield data rows and a grid with more than its header row.
            foreach (RunDlg.RunDataEnum view in Enum.GetValues(typeof(RunDlg.RunDataEnum)))
            {
                View(view);
                Assert.Greater(dlg.RowCount, 0, view.ToString());
                Assert.Greater(Grid().RowsCount, 1, view.ToString());
            }

            // bottom-flow rows: three per bottom node (Main Canal, Check B), more than the streams
            View(RunDlg.RunDataEnum.FLOW_AT_BOTTOM);
            Assert.AreEqual(6, dlg.RowCount);
            DateTime june19 = new DateTime(2010, 6, 19);
            float totalCfs = Value("Total in Main Canal", june19);
            // Main Canal's bottom total is the 12 cfs gage less the river's outflow that day.
            Assert.AreEqual(12f - net.river.Data.GetOutflow(june19), totalCfs, 1e-3f);
            Ctl<ComboBox>(dlg, "cmbUnits").SelectedIndex = 0; // Acre-Feet
            // Changing the units converts the same value with FlowToAcFt.
            Assert.AreEqual(SWAP_Project.FlowToAcFt(totalCfs), Value("Total in Main Canal", june19), 1e-3f);

            View(RunDlg.RunDataEnum.FLOW);
            Ctl<TextBox>(dlg, "txtPrecision").Text = "2";
            int r = Row("Lat A: Lat A");
            // With precision 2 the grid shows 7.84. The grid index is one row and one column past
            // the data index.
            Assert.AreEqual(Math.Round(8 * 0.99 * 0.99, 2), (float)Grid()[r + 1, (june19 - start).Days + 1].Value, 1e-4);

            ComboBox system = Ctl<ComboBox>(dlg, "cmbSystem");
            CollectionAssert.AreEqual(new[] { "Show All", "Main", "Lat A" }, system.Items.Cast<string>().ToArray());
            system.SelectedItem = "Lat A";
            // Filtering to Lat A leaves only its own row. Filtering to Main below leaves three.
            Assert.AreEqual(1, dlg.RowCount);
            // the TAM graph's zero-RAM line is the shown row's, Lat A's, not the first stream's
            View(RunDlg.RunDataEnum.TAM);
            // Selects the name cell of the only data row.
            Grid().Selection.SelectRange(new SourceGrid.Range(1, 0, 1, 0), true);
            Ctl<Button>(dlg, "bGraph").PerformClick();
            GraphData tam = Application.OpenForms.OfType<GraphForm>().Single().GraphDataList[0];
            // The second set's first point is Lat A's RAM capacity on 3/1.
            Assert.AreEqual(net.latA.Data.GetRAM_Capacity(start), tam.SetDataList[1].PPL[0].Y, 1e-3);
            View(RunDlg.RunDataEnum.FLOW);
            system.SelectedItem = "Main";
            Assert.AreEqual(3, dlg.RowCount);

            // each system's average duration is the mean of its own irrigations' lengths
            Assert.IsTrue(dlg.outputDayChooser.Visible);
            string summary = dlg.outputDayChooser.Controls.OfType<RichTextBox>().Single().Text;
            // Splitting on the heading gives one piece before the first heading and one per
            // system, so two systems make three pieces.
            string[] sets = summary.Split(new[] { "Average irrigation duration is " }, StringSplitOptions.None);
            Assert.AreEqual(3, sets.Length, "Main and Lat A");
            foreach (string set in sets.Skip(1))
            {
                string[] lines = set.Split('\n');
                List<int> lengths = lines.Where(l => l.Contains(" days of irrigation"))
                    .Select(l => int.Parse(l.Split(new[] { ": " }, StringSplitOptions.None)[1].Split(' ')[0])).ToList();
                Assert.Greater(lengths.Count, 0);
                // Each piece starts with its average, which must equal the mean of its N values
                // rounded to one decimal: lengths 10 and 13 give 11.5.
                Assert.AreEqual(Math.Round(lengths.Average(), 1), float.Parse(lines[0].Split(' ')[0]), 1e-4);
            }
            Bitmap before = new Bitmap(form.container.Width, form.container.Height);
            form.container.DrawToBitmap(before, new Rectangle(Point.Empty, before.Size));
            // Setting the trackbar to 110 picks 6/19 as the output day.
            dlg.outputDayChooser.tbOutput.Value = (june19 - start).Days;
            Assert.AreEqual(june19, net.proj.OutputDay);
            Bitmap after = new Bitmap(form.container.Width, form.container.Height);
            form.container.DrawToBitmap(after, new Rectangle(Point.Empty, after.Size));
            Point p = net.latA.NodeRect.Location;
            bool drawn = false;
            // Compares a strip 58 pixels wide, starting 32 pixels right of Lat A's corner and 32
            // pixels high. Any changed pixel counts as something drawn there.
            for (int x = p.X + 32; x < p.X + 90; x++)
                for (int y = p.Y; y < p.Y + 32; y++)
                    drawn |= before.GetPixel(x, y) != after.GetPixel(x, y);
            Assert.IsTrue(drawn, "the day's values are drawn next to Lat A");
        }

        [Test]
        public void CurrentConditionsRunAgain()
        {
            dlg = OpenScheduler();
            Run("Operations");
            DateTime april20 = new DateTime(2010, 4, 20);
            Assert.Greater(net.latA.Data.GetParam(StreamData.StreamDataEnum.FlowToIrrigation, april20), 0);

            // Lat A was watered to the full on 5/1: the run starts on 5/2
            Ctl<Button>(dlg, "bSetCurrentCond").PerformClick();
            DateTime may1 = new DateTime(2010, 5, 1);
            // Enters 1 in the current-conditions grid on Lat A's 5/1 cell before the rerun.
            dlg.SetValue(Row("Lat A: Lat A"), (may1 - start).Days, 1f);
            Assert.AreEqual(1f, Value("Lat A: Lat A", may1));
            Run("Operations");
            // The rerun starts after 5/1, so 4/20 no longer carries a delivery.
            Assert.AreEqual(0f, net.latA.Data.GetParam(StreamData.StreamDataEnum.FlowToIrrigation, april20));
            DateTime may2 = may1.AddDays(1);
            // On 5/2 the scheduled RAM equals capacity, which means the soil starts full.
            Assert.AreEqual(net.latA.Data.GetRAM_Capacity(may2), net.latA.Data.GetRAM_Scheduled(may2), 1e-3f);
        }

        [Test]
        public void ErrorListGraphAndLegend()
        {
            // a demand without CIR is listed when the year is chosen; a double-click opens its editor
            ((DemandData)net.farmB.NodeData).fieldList[0].cir_data.Fill(0, 2010, 2010);
            dlg = OpenScheduler();
            // Opening the scheduler has to have shown exactly one error list.
            ErrorNavForm errors = Application.OpenForms.OfType<ErrorNavForm>().Single();
            errors.lbErrors.SelectedIndex = 0;
            Assert.AreEqual("Farm B has no demand for 2010", errors.lbErrors.SelectedItem);
            string edited = null;
            // Armed before the double-click, because the editor must have run and closed by the
            // time the invoke returns. The timer records the demand's name and closes the editor.
            WhenShown(f => f is DemandEditor, f => { edited = ((DemandEditor)f).demandData.name; f.Close(); });
            typeof(Control).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(errors.lbErrors, new object[] { EventArgs.Empty });
            Assert.AreEqual("Farm B", edited);

            Run("Operations");
            View(RunDlg.RunDataEnum.FLOW);
            int r = Row("Lat A: Lat A") + 1;
            Grid().Selection.SelectRange(new SourceGrid.Range(r, 0, r, 1), true);
            Ctl<Button>(dlg, "bGraph").PerformClick();
            GraphForm graph = Application.OpenForms.OfType<GraphForm>().Single();
            ZedGraph.PointPairList points = graph.GraphDataList[0].SetDataList[0].PPL;
            // One point per day from 3/1 to 10/31, which is 245 days.
            Assert.AreEqual(245, points.Count);
            // Point 110 is 6/19, which is grid column 111 after the name column.
            Assert.AreEqual((float)Grid()[r, 111].Value, points[110].Y, 1e-4);

            Ctl<Button>(dlg, "bShowLegend").PerformClick();
            Assert.AreEqual(1, Application.OpenForms.OfType<LegendForm>().Count());
        }

        [Test]
        public void ExportGridAndCalendars()
        {
            dlg = OpenScheduler();
            Run("Planning");
            View(RunDlg.RunDataEnum.FLOW);
            List<string> files = NewCsvFiles(() => Ctl<Button>(dlg, "bExport").PerformClick());
            // The file ending in _Sheet4 is read as the exported grid: one header line plus one
            // line per data row.
            string[] lines = File.ReadAllLines(files.Single(f => f.EndsWith("_Sheet4.csv")));
            Assert.AreEqual(dlg.RowCount + 1, lines.Length);
            int r = Row("Lat A: Lat A") + 1;
            string[] cells = lines[r].Split(',');
            Assert.AreEqual("Lat A: Lat A", cells[0]);
            // Column 111 is 6/19, and the value is compared as invariant-culture text.
            Assert.AreEqual(Convert.ToString(Grid()[r, 111].Value, CultureInfo.InvariantCulture), cells[111]);

            // a group made in the export dialog, June only
            files = NewCsvFiles(() =>
            {
                // Answers the export dialog. It adds group North holding only Lat A, picks month
                // index 6 (checked below as June only), and sets DialogResult to OK.
                WhenShown(f => f is CalendarExportForm, f =>
                {
                    CalendarExportForm c = (CalendarExportForm)f;
                    c.txtGroupName.Text = "North";
                    c.clbStreams.SetItemChecked(c.clbStreams.Items.IndexOf("Lat A"), true);
                    c.bAddGroup.PerformClick();
                    c.cmbMonth.SelectedIndex = 6;
                    c.DialogResult = DialogResult.OK;
                });
                Ctl<Button>(dlg, "bCalendar").PerformClick();
            });
            // The group made in the dialog is kept on the project.
            Assert.AreEqual(new List<string> { "Lat A" }, net.proj.canalGroups["North"]);
            string calendar = File.ReadAllText(files.Single());
            StringAssert.EndsWith("_North.csv", files.Single());
            StringAssert.Contains("Provisional Schedule For Lat A For Year 2010", calendar);
            StringAssert.Contains("June", calendar);
            StringAssert.DoesNotContain("July", calendar);
        }

        [Test]
        public void GenerateSchedulesExportsCalendars()
        {
            // Two groups, each expected to be written as its own calendar file named after the
            // group.
            net.proj.canalGroups["North"] = new List<string> { "Lat A" };
            net.proj.canalGroups["South"] = new List<string> { "Check B" };
            List<string> files = NewCsvFiles(() =>
            {
                Menu("&Generate Schedules");
                // Generation is treated as finished once the output-day chooser is visible.
                Pump(() => form.runDlg.outputDayChooser.Visible);
            });
            // The group name is the file name after its last underscore, without .csv.
            CollectionAssert.AreEquivalent(new[] { "North", "South" }, files.Select(f => f.Substring(f.LastIndexOf('_') + 1).Replace(".csv", "")));
            string south = File.ReadAllText(files.Single(f => f.EndsWith("_South.csv")));
            StringAssert.Contains("Provisional Schedule For Check B For Year 2010", south);
            StringAssert.Contains("March", south);
            StringAssert.Contains("October", south);
        }

        [Test]
        public void MaximumFeasibleFarmDelivery()
        {
            object shown = null;
            // Armed before the menu click so the summary dialog is read and closed while it is
            // shown.
            WhenShown(f => f.Text == "Stream Summary", f =>
            {
                IDSGrid grid = f.Controls.OfType<IDSGrid>().Single();
                // Row 1 plus Lat A's stream index (row 0 is the header), column 4.
                shown = grid[1 + net.proj.StreamNodes.IndexOf(net.latA), 4].Value;
                f.Close();
            });
            Menu("&Maximum Feasible Farm Delivery");
            // 8 cfs into Lat A, less 2 miles at 1 %/mile; Check B's link takes 20 cfs
            Assert.AreEqual(7.8f, net.latA.Data.feasibleFlowToIrrigation);
            Assert.AreEqual(19.6f, net.checkB.Data.feasibleFlowToIrrigation);
            Assert.AreEqual(7.8f, shown);
        }

        [Test]
        public void GlpkTestSolves()
        {
            // Running GLPK_test with the name sample must report success.
            Assert.IsTrue(new GLPK_test().Run("sample"));
        }

        [Test]
        public void WarningsBeforeTheRun()
        {
            // a canal connection without capacity: the message, then the connections grid
            net.mainToLatA.inflowMax = 0;
            List<string> shown = new List<string>();
            // The second watcher is armed only after the message closes, because the connections
            // grid is expected to follow it.
            WhenShown(f => f.GetType().Name == "MessageBoxForm", f =>
            {
                shown.Add(f.Text);
                f.Close();
                WhenShown(g => g.Text == "Canal Connections", g => { shown.Add(g.Text); g.Close(); });
            });
            dlg = OpenScheduler();
            Pump(() => shown.Count == 2);

            // no demands: the scheduler says so
            form.fileMenu.DropDownItems[0].PerformClick();
            bool told = false;
            WhenShown(f => f.GetType().Name == "MessageBoxForm", f => { told = true; f.Close(); });
            // The new project gets a new scheduler dialog, which must then give the no-demand
            // message.
            Assert.AreNotSame(dlg, OpenScheduler());
            Pump(() => told);
        }
    }
}

/*
 * Tests IDSGrid, TableDataClass and GraphForm, mostly in memory and once on screen with real key
 * presses. CropAcres is a two-column IObjectGridData whose public lists show what the grid wrote
 * through SetValue and which rows it asked DeleteRow to remove. Edit commits a value the way a
 * finished cell edit does. The typed-edit test instead gives the form X input focus through libX11
 * and sends keys through the message loop. The grid adds one header row and one row-name column,
 * so data cell (r, c) sits at grid position (r + 1, c + 1).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NUnit.Framework;
using SourceGrid;
using ZedGraph;

namespace IDS
{
    [TestFixture]
    public class GridTests
    {
        /// <summary>Crops with their acres, as 005's grid sources hand rows to an IDSGrid.</summary>
        class CropAcres : IObjectGridData
        {
            /// <summary>
            /// Public so the tests can read edits straight from the lists: two rows, Alfalfa at
            /// 120.5 acres and Corn at 80.
            /// </summary>
            public List<string> crops = new List<string> { "Alfalfa", "Corn" };
            public List<float> acres = new List<float> { 120.5f, 80f };
            public int RowCount { get { return crops.Count; } }
            public int ColumnCount { get { return 2; } }
            public Type GetDataType(int c) { return c == 0 ? typeof(string) : typeof(float); }
            public string GetColumnName(int c) { return c == 0 ? "Crop" : "Acres"; }
            public object GetRowName(int r) { return "Field " + (r + 1); }
            public string GetHeaderRowName() { return "Field"; }
            public object[] GetDataChoices(int c) { return null; }
            public List<int> deleted = new List<int>();
            /// <summary>
            /// Only records the row index it is asked to delete; the tests check the order of these
            /// requests.
            /// </summary>
            public bool DeleteRow(int r) { deleted.Add(r); return false; }
            public bool ChangesFGColor { get { return false; } }
            public Color GetFGColor(int r, int c) { return Color.Black; }
            public bool ChangesBGColor { get { return false; } }
            public Color GetBGColor(int r, int c) { return Color.White; }
            public bool ChangesFont { get { return false; } }
            public Font GetFont(int r, int c) { return null; }
            public object GetMinValue(int c) { return null; }
            public object GetMaxValue(int c) { return null; }
            public void Add() { }
            /// <summary>
            /// Each value is boxed as a string or a float, matching GetDataType for its column.
            /// </summary>
            public object GetValue(int r, int c) { return c == 0 ? (object)crops[r] : acres[r]; }
            public bool SetValue(int r, int c, object val)
            {
                // The float cast works because the cell editor converts typed text such as "12.5"
                // to the column's type before calling SetValue.
                if (c == 0) crops[r] = (string)val; else acres[r] = (float)val;
                return true;
            }
        }

        /// <summary>Commits a value through the cell's editor, as the end of a typed edit does.</summary>
        static void Edit(IDSGrid grid, int row, int col, object value)
        {
            // The row and column are grid positions, which include the header row and the row-name
            // column.
            SourceGrid.Cells.ICell cell = grid[row, col];
            // The value goes through the editor's conversion, and the asserts show it reaching the
            // data source.
            cell.Editor.SetCellValue(new CellContext(grid, new Position(row, col), cell), value);
        }

        [Test]
        public void IDSGridShowsTheObjectAndWritesEditsBack()
        {
            CropAcres data = new CropAcres();
            IDSGrid grid = new IDSGrid();
            grid.DataSource = data;

            Assert.AreEqual(3, grid.RowsCount);
            Assert.AreEqual(3, grid.ColumnsCount);
            Assert.AreEqual("Acres", grid[0, 2].Value);
            Assert.AreEqual("Field 2", grid[2, 0].Value);
            Assert.AreEqual("Corn", grid[2, 1].Value);
            Assert.AreEqual(80f, grid[2, 2].Value);

            // Grid cell (1, 2) is data row 0, column 1: Alfalfa's acres, which change from 120.5
            // to 12.5.
            Edit(grid, 1, 2, "12.5");
            Edit(grid, 2, 1, "Chile");
            Assert.AreEqual(12.5f, data.acres[0]);
            Assert.AreEqual("Chile", data.crops[1]);

            // Delete after select-all (header row included) deletes the data rows only
            grid.Selection.SelectRange(new Range(0, 0, grid.Rows.Count, grid.Columns.Count), true);
            grid.Delete();
            // Rows are deleted from the last one up, 1 then 0, so each index still names the same
            // row when its turn comes.
            Assert.AreEqual(new List<int> { 1, 0 }, data.deleted);
        }

        /// <summary>
        /// Xlib calls, used only to give the test form input focus on the X display.
        /// </summary>
        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")] static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);
        [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);

        /// <summary>Select a cell and type, Enter, one cell after another, in a form with an OK
        /// button. The keys go through Mono's message loop to the control that has the focus; the
        /// form gets the X focus as a window manager would give it.</summary>
        [Test]
        public void TypedEditsOneAfterAnotherAreAllKept()
        {
            CropAcres data = new CropAcres();
            IDSGrid grid = new IDSGrid { Dock = DockStyle.Fill };
            Form form = new Form();
            Button ok = new Button { Dock = DockStyle.Bottom };
            int okClicks = 0;
            // Counts OK presses: as the form's AcceptButton, OK would fire if the grid let an
            // Enter through to the form.
            ok.Click += delegate { okClicks++; };
            form.Controls.Add(grid);
            form.Controls.Add(ok);
            form.AcceptButton = ok;
            form.Show();
            grid.DataSource = data;
            // With a null name, Xlib opens the display named by the DISPLAY environment variable.
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            XSetInputFocus(display, form.Handle, 2, IntPtr.Zero);
            XCloseDisplay(display);
            // Lets the focus change reach the form before the grid takes the keyboard focus.
            Application.DoEvents();
            grid.Select();
            // SelectionBase.Focus is not public, so it is called through reflection to put the
            // focus cell on (1, 2), Alfalfa's acres.
            typeof(SourceGrid.Selection.SelectionBase).GetMethod("Focus", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid.Selection, new object[] { new Position(1, 2) });

            // Types 12 and Enter into Alfalfa's acres; Down to Corn's acres, 7 and Enter; then
            // Left to Corn's name, types Corn and presses Enter.
            foreach (string key in new[] { "1", "2", "{ENTER}", "{DOWN}", "7", "{ENTER}", "{LEFT}", "C", "o", "r", "n", "{ENTER}" })
            {
                SendKeys.SendWait(key);
                Application.DoEvents();
            }
            form.Close();

            // Zero clicks shows that each Enter ended an edit in the grid instead of pressing OK.
            Assert.AreEqual(0, okClicks);
            Assert.AreEqual(new List<float> { 12, 7 }, data.acres);
            Assert.AreEqual("Corn", data.crops[1]);
        }

        [Test]
        public void TableDataClassFillsItsGridFromTimeData()
        {
            // Monthly totals for 2000 and 2001, every month filled with 1.5, with June 2001 then
            // set to 7.25.
            TimeData td = new TimeData(TimeData.TimeEnum.MONTHLY, YearlyData.ItemAggEnum.TOTAL);
            td.SetPeriod(2000, 2001);
            td.Fill(1.5f, 2000, 2001, false);
            td.SetValueDate(TimeData.YearTypeEnum.CALENDAR, 7.25f, 2001, 6);
            IDSGrid grid = new IDSGrid();
            TableDataClass table = new TableDataClass(ref grid);

            table.UpdateTable(TimeData.TimeEnum.MONTHLY, TimeData.YearTypeEnum.CALENDAR, ref td, 2);

            Assert.AreEqual(3, grid.RowsCount);
            // Thirteen columns are the year column plus twelve months; three rows are a header
            // plus one row per year.
            Assert.AreEqual(13, grid.ColumnsCount);
            Assert.AreEqual("Jan", grid[0, 1].Value);
            Assert.AreEqual(2001, grid[2, 0].Value);
            Assert.AreEqual(1.5, grid[1, 1].Value);
            // Row 2 is 2001 and column 6 is June, so this cell holds the 7.25 set above.
            Assert.AreEqual(7.25, grid[2, 6].Value);

            // Cell (1, 3) is March 2000; the edit is written back into td itself.
            Edit(grid, 1, 3, "4");
            Assert.AreEqual(4f, td.GetValueDate(TimeData.YearTypeEnum.CALENDAR, 2000, 3));
        }

        [Test]
        public void TotalColumnSumsEachRowAtFullPrecision()
        {
            IDSGrid grid = new IDSGrid();
            // Set before DataSource, so the total column is built along with the rows.
            grid.AddTotalColumn = true;
            grid.DataSource = new CropAcres();

            // Precision -1 (the default) keeps every digit; RunDlg sets it for non-integer input.
            Assert.AreEqual("Total", grid[0, 3].Value);
            // Each total equals that row's acres alone, because the crop column is text and adds
            // nothing to the sum.
            Assert.AreEqual(120.5, grid[1, 3].Value);
            Assert.AreEqual(80.0, grid[2, 3].Value);
        }

        [Test]
        public void GraphFormBuildsADateGraphFromGraphData()
        {
            GraphForm form = new GraphForm("Flows", DateUnit.Day);
            GraphData gd = form.AddGraph("Inflow", "Date", "cfs", GraphData.GraphType.Line);
            PointPairList gage = gd.AddSet("Gage");
            for (int day = 1; day <= 10; day++)
                gage.Add(new XDate(2020, 6, day), day * 2.0);
            // A one-point second set, so the two curves can be checked for different colours.
            gd.AddSet("Outflow").Add(new XDate(2020, 6, 5), 3.0);

            form.Show();
            GraphPane pane = form.graphControlList[0].GraphPane;
            form.Close();

            Assert.AreEqual("Inflow", pane.Title.Text);
            Assert.AreEqual(2, pane.CurveList.Count);
            Assert.AreEqual("Gage", pane.CurveList[0].Label.Text);
            Assert.AreEqual(10, pane.CurveList[0].Points.Count);
            Assert.AreNotEqual(pane.CurveList[0].Color, pane.CurveList[1].Color);
            Assert.AreEqual(AxisType.Date, pane.XAxis.Type);
            // The day format and the range of the first set stay as GraphForm sets them.
            Assert.AreEqual("dd-MMM-yy", pane.XAxis.Scale.Format);
            // The range covers only the first set, 1 to 10 June; the second set's 5 June falls
            // inside it anyway.
            Assert.AreEqual((double)new XDate(2020, 6, 1), pane.XAxis.Scale.Min);
            Assert.AreEqual((double)new XDate(2020, 6, 10), pane.XAxis.Scale.Max);
        }
    }
}

/*
 * Drives the main window the way a user would. Each test resets the project singleton and shows a
 * fresh form, adds nodes by clicking toolbar buttons, then works through menus, canvas mouse
 * handlers invoked by reflection, and modal editors. ShowDialog blocks the test thread, so
 * WhenShown arms a WinForms timer before the action that opens a dialog. The timer's tick runs
 * inside that dialog's message loop and fills private controls, reached through Get, before
 * clicking OK or Cancel. Files a test writes go under one temp folder that TearDown deletes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using IDS;
using NodeContainer;
using NUnit.Framework;
using SourceGrid;
using SWAP_NG.Data;
using SWAP_NG.Editors;
using SWAP_NG.Nodes;

namespace SWAP_NG
{
    /// <summary>
    /// The network jobs of the main window: node kinds, the canvas clicks, the node editors, the
    /// summary grids, link drawing and the network text import. Modal dialogs are answered from a
    /// timer inside their own loop. Needs a display (xvfb-run).
    /// </summary>
    [TestFixture]
    public class NetworkTests
    {
        SWAPForm form;
        string dir;

        [SetUp]
        public void SetUp()
        {
            // SWAP_Project.self is replaced before the form is built, because Add and every assert
            // read SWAP_Project.self.NodeList; a fresh instance keeps nodes from earlier tests out
            // of the counts and indexes.
            SWAP_Project.self = new SWAP_Project();
            form = new SWAPForm();
            form.Show();
            // The folder name is fixed, so every test shares it; CreateDirectory does nothing if
            // the folder already exists.
            dir = Path.Combine(Path.GetTempPath(), "SWAP_NetworkTests");
            Directory.CreateDirectory(dir);
        }

        [TearDown]
        public void TearDown()
        {
            form.Close();
            // The recursive delete removes every file the test wrote; it throws if one of them is
            // still open.
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Clicks every toolbar item whose Text matches exactly, then returns the last node in the
        /// list, so the result is right only if the click appended exactly one node. With an
        /// unknown tool nothing is added and the previous last node comes back; on an empty list
        /// the index is -1 and the lookup throws.
        /// </summary>
        Node Add(string tool)
        {
            foreach (ToolStripItem item in form.toolStrip.Items)
                if (item.Text == tool)
                    item.PerformClick();
            return SWAP_Project.self.NodeList[SWAP_Project.self.NodeList.Count - 1];
        }

        /// <summary>
        /// Text is compared including the &amp; mnemonic marker, as in "&amp;Stream Summary..."; a
        /// text that matches nothing does nothing.
        /// </summary>
        void Menu(string text)
        {
            foreach (ToolStripItem item in form.networkMenu.DropDownItems)
                if (item.Text == text)
                    item.PerformClick();
        }

        /// <summary>
        /// Reads an instance field, public or not, by name from the object's runtime type; this is
        /// how the private designer controls of the editors are reached. An unknown name makes
        /// GetField return null, and GetValue then throws NullReferenceException.
        /// </summary>
        static object Get(object o, string field)
        {
            return o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// PerformClick runs the button's Click handlers synchronously, so OK validation or closing
        /// has finished when this returns.
        /// </summary>
        static void Click(object form, string button)
        {
            ((Button)Get(form, button)).PerformClick();
        }

        /// <summary>Runs answer on the next shown dialog of type T (inside its modal loop).</summary>
        static void WhenShown<T>(Action<T> answer) where T : Form
        {
            // This is the System.Windows.Forms timer, so ticks arrive as messages on the UI thread
            // and are dispatched by whichever message loop is running, including the modal loop
            // that ShowDialog starts. It must be started before the call that opens the dialog,
            // since that call returns only after the dialog closes.
            Timer t = new Timer();
            t.Interval = 20;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    // Modal excludes the main window, which was opened with Show; this is what
                    // lets WhenShown<Form> pick out a summary dialog rather than SWAPForm.
                    if (f is T && f.Visible && f.Modal)
                    {
                        // Stopping before answer runs keeps a later tick from answering the same
                        // dialog twice while answer waits in a message box or nested loop. Until a
                        // match is found the timer keeps polling every 20 ms, with no limit.
                        t.Stop();
                        answer((T)f);
                        // Returning at once stops the loop over OpenForms, which answer may have
                        // changed by closing the dialog.
                        return;
                    }
                }
            };
            t.Start();
        }

        /// <summary>A mouse event on the canvas, as the window gets it.</summary>
        void Mouse(string handler, Point p)
        {
            // OnMouseDown and OnMouseDoubleClick are protected virtual on Control; Invoke
            // dispatches to the canvas's override as if the window had received a single left
            // click at p.
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form.container, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
        }

        void DoubleClick(Node n)
        {
            // The midpoint is rounded to whole pixels; a double click on a node's centre opens
            // that node's editor.
            Mouse("OnMouseDoubleClick", Point.Round(n.GetMidPoint()));
        }

        /// <summary>
        /// The value goes through the cell editor's SetCellValue rather than into the cell
        /// directly, so the string is converted by the editor and the grid's change handling runs;
        /// the write-back asserts in the tests depend on that.
        /// </summary>
        static void Edit(IDSGrid grid, int row, int col, object value)
        {
            SourceGrid.Cells.ICell cell = grid[row, col];
            cell.Editor.SetCellValue(new CellContext(grid, new Position(row, col), cell), value);
        }

        [Test]
        public void EachNodeKindSavedAndOpenedWithItsPlaceDataAndSettings()
        {
            // The tools and types arrays line up by index; Canal, Lateral and Check all create
            // StreamNode, which differ only in their data.
            string[] tools = { "Canal", "Lateral", "Check", "Tail", "Demand", "Inflow", "Return Flow", "Label" };
            Type[] types = { typeof(StreamNode), typeof(StreamNode), typeof(StreamNode), typeof(TailNode), typeof(DemandNode),
                typeof(InflowNode), typeof(ReturnFlowNode), typeof(LabelNode) };
            foreach (string t in tools)
                Add(t);
            List<Node> nodes = SWAP_Project.self.NodeList;
            Assert.AreEqual(StreamData.StreamTypes.LATERAL, ((StreamNode)nodes[1]).Data.streamType);
            ((StreamNode)nodes[0]).Data.appEff = 0.65f;
            ((ReturnFlowNode)nodes[6]).Data.rfDaily.AddRange(new float[] { 60, 40 });
            ((LabelNode)nodes[7]).Label = "Main canal system";
            SWAP_Project.self.customizeData.streamWidth = 1.5f;
            SWAP_Project.self.canalGroups["North"] = new List<string> { "Canal" };
            // Rectangles are captured before saving so that positions can be compared after the
            // reload.
            List<Rectangle> rects = nodes.ConvertAll(delegate(Node n) { return n.NodeRect; });
            string fname = Path.Combine(dir, "all.swp");
            Assert.IsTrue(SWAP_Project.self.SaveFile(fname));

            // The first File menu entry is clicked between save and open; OpenFile then fills
            // SWAP_Project.self again, so the list is read afresh at the next step.
            form.fileMenu.DropDownItems[0].PerformClick();
            Assert.IsTrue(SWAP_Project.self.OpenFile(fname));

            nodes = SWAP_Project.self.NodeList;
            Assert.AreEqual(types, nodes.ConvertAll(delegate(Node n) { return n.GetType(); }).ToArray());
            // The loop stops at 7 and leaves out the label, whose rectangle changes on opening;
            // only its location is compared below.
            for (int i = 0; i < 7; i++)
                Assert.AreEqual(rects[i], nodes[i].NodeRect);
            Assert.AreEqual(0.65f, ((StreamNode)nodes[0]).Data.appEff);
            Assert.AreEqual(StreamData.StreamTypes.LATERAL, ((StreamNode)nodes[1]).Data.streamType);
            Assert.AreEqual(new List<float> { 60, 40 }, ((ReturnFlowNode)nodes[6]).Data.rfDaily);
            Assert.AreEqual(1.5f, SWAP_Project.self.customizeData.streamWidth);
            Assert.AreEqual(new List<string> { "Canal" }, SWAP_Project.self.canalGroups["North"]);
            // the label was fitted to its text on opening
            Assert.AreEqual(rects[7].Location, nodes[7].NodeRect.Location);
            // The label started at the toolbar's default size and must come back wider than 100
            // px.
            Assert.Greater(nodes[7].NodeRect.Width, 100);
        }

        [Test]
        public void DisconnectFromTheNodeMenuUndoRedo()
        {
            StreamNode a = (StreamNode)Add("Canal");
            StreamNode b = (StreamNode)Add("Lateral");
            // The name is set first because the disconnect entry in a's context menu is built from
            // the downstream node's name.
            b.NodeData.name = "Lateral 1";
            form.container.ExecuteCommand(new ConnectNodesCommand(a, b));

            foreach (ToolStripItem item in a.GetContextMenu().Items)
                if (item.Text == "&Disconnect Lateral 1")
                    item.PerformClick();
            Assert.IsNull(SWAP_Project.self.lm.GetLink(a, b));
            // Disconnecting clears both the link manager entry and a's list of downstream IDs.
            Assert.IsFalse(a.NodeData.downstreamNodes.Contains(b.ID));

            form.container.Undo();
            // Undo restores the link as a StreamLinkData, not just as a plain link.
            Assert.IsInstanceOf<StreamLinkData>(SWAP_Project.self.lm.GetLink(a, b));
            form.container.Redo();
            Assert.IsNull(SWAP_Project.self.lm.GetLink(a, b));

            // a group that adds a node and connects it is undone last step first
            CommandManager commands = new CommandManager(form.container);
            StreamNode c = new StreamNode(form.container, new Rectangle(200, 200, 32, 32), "stream_lateral");
            commands.StartGroup();
            commands.AddToGroup(new AddNodeCommand(c));
            commands.AddToGroup(new ConnectNodesCommand(a, c));
            commands.EndAndExecuteGroup();
            commands.Undo();
            // the link to the removed node is gone, not kept in the trash for a's undelete
            form.container.ExecuteCommand(new DeleteNodeCommand(a.ID));
            form.container.Undo();
            Assert.IsNull(SWAP_Project.self.lm.GetLink(a, c));

            // a second network with its own canvas leaves this network's links to this one
            ContainerDA other = new ContainerDA();
            other.Network = new SWAP_Project();
            ((SWAP_Project)other.Network).InitializeNodeLinkList(other);
            form.container.ExecuteCommand(new ConnectNodesCommand(a, b));
            form.container.ExecuteCommand(new DeleteNodeCommand(b.ID));
            Assert.IsNull(SWAP_Project.self.lm.GetLink(a, b));
        }

        [Test]
        public void SystemBoxClickHidesAndShowsTheSystem()
        {
            StreamNode top = (StreamNode)Add("Canal");
            StreamNode lateral = (StreamNode)Add("Lateral");
            form.container.ExecuteCommand(new ConnectNodesCommand(top, lateral));
            top.NodeData.IsTopOfSystem = true;
            // System IDs are recomputed after top is marked, so that lateral counts as part of
            // top's system.
            SWAP_Project.self.ResetSystemIDs();
            bool shown = top.IsSystemDisplayed;
            // The click point lies 6 px above and left of the node's rectangle; pressing there
            // toggles the system's visibility, starting from the state read at 194.
            Point box = new Point(top.NodeRect.Left - 6, top.NodeRect.Top - 6);

            Mouse("OnMouseDown", box);
            Assert.AreEqual(!shown, lateral.IsVisible);
            Mouse("OnMouseDown", box);
            Assert.AreEqual(shown, lateral.IsVisible);
        }

        [Test]
        public void StreamEditorOkKeepsEditsCancelDropsThem()
        {
            StreamNode n = (StreamNode)Add("Canal");
            // txtVals[4] becomes appEff and txtVals[0] becomes length, as the asserts show. "abc"
            // is rejected on the first OK.
            WhenShown<StreamEditor>(delegate(StreamEditor f)
            {
                ((TextBox)Get(f, "txtName")).Text = "Acequia Madre";
                ((ComboBox)Get(f, "cmbType")).SelectedIndex = 2;
                ((TextBox[])Get(f, "txtVals"))[4].Text = "0.7";
                ((TextBox[])Get(f, "txtVals"))[0].Text = "abc";
                // The rejection shows a modal message box, so its answer is queued before OK is
                // clicked.
                Access.DemandDBTest.AnswerMessageBox(DialogResult.OK);
                Click(f, "bOK");
                // "is not a number." keeps the editor open with what was typed
                WhenShown<StreamEditor>(delegate(StreamEditor g)
                {
                    ((TextBox[])Get(g, "txtVals"))[0].Text = "2.5";
                    Click(g, "bOK");
                });
            });
            DoubleClick(n);
            Assert.AreEqual("Acequia Madre", n.Data.name);
            Assert.AreEqual(StreamData.StreamTypes.LATERAL, n.Data.streamType);
            Assert.AreEqual(0.7f, n.Data.appEff);
            Assert.AreEqual(2.5f, n.Data.length);
            // Choosing the lateral type also switches the node's image.
            Assert.AreEqual("stream_lateral", n.ImageFname);

            WhenShown<StreamEditor>(delegate(StreamEditor f)
            {
                ((TextBox)Get(f, "txtName")).Text = "Dropped";
                // Cancel leaves the name as it was after the first OK.
                Click(f, "bCancel");
            });
            DoubleClick(n);
            Assert.AreEqual("Acequia Madre", n.Data.name);
        }

        [Test]
        public void TailNodeEditorOkKeepsEditsCancelDropsThem()
        {
            TailNode n = (TailNode)Add("Tail");
            WhenShown<TailNodeEditor>(delegate(TailNodeEditor f)
            {
                ((TextBox)Get(f, "txtName")).Text = "Tail";
                ((TextBox)Get(f, "txtRiparianET")).Text = "abc";
                // Checks that the OK button lies wholly inside the client area, so it is not cut
                // off.
                Assert.IsTrue(f.ClientRectangle.Contains(((Button)Get(f, "bOK")).Bounds));
                Access.DemandDBTest.AnswerMessageBox(DialogResult.OK);
                Click(f, "bOK");
                // The same retry pattern as the stream editor: "abc" is rejected and the editor
                // stays open for 2.5.
                WhenShown<TailNodeEditor>(delegate(TailNodeEditor g)
                {
                    ((TextBox)Get(g, "txtRiparianET")).Text = "2.5";
                    Click(g, "bOK");
                });
            });
            DoubleClick(n);
            Assert.AreEqual("Tail", n.TNData.name);
            Assert.AreEqual(2.5f, n.TNData.riparianET);

            WhenShown<TailNodeEditor>(delegate(TailNodeEditor f)
            {
                ((TextBox)Get(f, "txtRiparianET")).Text = "9";
                Click(f, "bCancel");
            });
            DoubleClick(n);
            Assert.AreEqual(2.5f, n.TNData.riparianET);
        }

        [Test]
        public void ReturnFlowEditorOkKeepsEditsCancelDropsThem()
        {
            ReturnFlowNode n = (ReturnFlowNode)Add("Return Flow");
            WhenShown<ReturnFlowEditor>(delegate(ReturnFlowEditor f)
            {
                ((NumericUpDown)Get(f, "nudDays")).Value = 2;
                // Row 1, column 1 is day 1; with two days and only day 1 filled, the list becomes
                // {70, 0}.
                Edit((IDSGrid)Get(f, "grdReturnFlow"), 1, 1, "70");
                Assert.IsTrue(f.ClientRectangle.Contains(((Button)Get(f, "bOK")).Bounds));
                Click(f, "bOK");
            });
            DoubleClick(n);
            Assert.AreEqual(new List<float> { 70, 0 }, n.Data.rfDaily);

            WhenShown<ReturnFlowEditor>(delegate(ReturnFlowEditor f)
            {
                ((NumericUpDown)Get(f, "nudDays")).Value = 5;
                Click(f, "bCancel");
            });
            DoubleClick(n);
            // Cancel after raising the day count to 5 keeps the two stored days.
            Assert.AreEqual(2, n.Data.rfDaily.Count);
        }

        [Test]
        public void LabelEditorOkKeepsEditsCancelDropsThem()
        {
            LabelNode n = (LabelNode)Add("Label");
            WhenShown<LabelEditor>(delegate(LabelEditor f)
            {
                ((TextBox)Get(f, "txtLabel")).Text = "North\r\nsystem";
                ((CheckBox)Get(f, "cbBorder")).Checked = true;
                Click(f, "bOK");
            });
            DoubleClick(n);
            // The "\r\n" typed in the text box comes back as "\n".
            Assert.AreEqual("North\nsystem", n.Label);
            Assert.IsTrue(n.DrawBorder);

            WhenShown<LabelEditor>(delegate(LabelEditor f)
            {
                ((TextBox)Get(f, "txtLabel")).Text = "Dropped";
                Click(f, "bCancel");
            });
            DoubleClick(n);
            Assert.AreEqual("North\nsystem", n.Label);
        }

        [Test]
        public void DemandEditorOkKeepsEditsCancelDropsThem()
        {
            DemandNode n = (DemandNode)Add("Demand");
            ((DemandData)n.NodeData).SetPeriod(2007, 2007);
            ((DemandData)n.NodeData).AddCrop("Alfalfa", 120, false).awc = new float[] { 2, 2, 2, 2, 2, 2 };
            SWAP_Project.self.cropData.cropList.Add(new CropData.CropItem("Alfalfa", 1, 4, 60, 50));
            // An ET database is created with empty tables in the temp folder and assigned to the
            // project before the editor opens.
            CIR_DB_OLEDB et = new CIR_DB_OLEDB();
            et.db.DBName = Path.Combine(dir, "et.db");
            et.CreateTables();
            SWAP_Project.self.ET_DB = et;
            WhenShown<DemandEditor>(delegate(DemandEditor f)
            {
                // RAM Capacity view, daily: 1 January is 2 in/ft x 1 ft / 12 x 120 acres x 50% = 10 Ac-Ft, 1 inch.
                ((RadioButton)Get(f, "rbDaily")).Checked = true;
                ((ComboBox)Get(f, "cmbDemandMode")).Text = "RAM Capacity";
                IDSGrid grid = (IDSGrid)Get(f, "grdDemand");
                Assert.AreEqual(10, grid[1, 1].Value);
                ((ComboBox)Get(f, "cmbDemamdFieldSelector")).SelectedIndex = 1;
                ((ComboBox)Get(f, "cmbDemandUnits")).Text = "Inches";
                // Switching the units to Inches turns 10 Ac-Ft into 10 × 12 / 120 = 1.
                Assert.AreEqual(1, grid[1, 1].Value);
                // a CIR edit of 0.2 in on 120 acres stays 2 Ac-Ft when the view is recalculated
                ((ComboBox)Get(f, "cmbDemandMode")).SelectedIndex = 0;
                // Mode 0 is the CIR view; 0.2 in × 120 acres / 12 gives the 2 Ac-Ft read back
                // after the unit switch.
                Edit(grid, 1, 1, "0.2");
                ((ComboBox)Get(f, "cmbDemandUnits")).Text = "Ac-Ft";
                Assert.AreEqual(2, grid[1, 1].Value);
                ((TextBox)Get(f, "txtName")).Text = "Farm 1";
                ((TextBox)Get(f, "txtMaxFlowFromGW")).Text = "3.5";
                Click(f, "bOK");
            });
            DoubleClick(n);
            DemandData d = (DemandData)n.NodeData;
            Assert.AreEqual("Farm 1", d.name);
            Assert.AreEqual(3.5, d.m_gwFlowRate);
            // The CIR edit is stored in Ac-Ft (2), and RAM_max keeps its computed 10; the 1e-4
            // tolerance allows for float rounding.
            Assert.AreEqual(2, d.fieldList[0].cir_data[new DateTime(2007, 1, 1)], 1e-4);
            Assert.AreEqual(10, d.fieldList[0].RAM_max[new DateTime(2007, 1, 1)], 1e-4);

            WhenShown<DemandEditor>(delegate(DemandEditor f)
            {
                ((TextBox)Get(f, "txtName")).Text = "Dropped";
                Click(f, "bCancel");
            });
            DoubleClick(n);
            Assert.AreEqual("Farm 1", n.NodeData.name);
        }

        /// <summary>
        /// A raw gage text file: daily rows "month year day time cfs"; each month's average goes to
        /// each of its days. Cancel then drops a second import.
        /// </summary>
        [Test]
        public void InflowEditorImportsGageTextOkKeepsItCancelDropsIt()
        {
            InflowNode n = (InflowNode)Add("Inflow");
            string gage = Path.Combine(dir, "embudo.txt");
            File.WriteAllLines(gage, new string[] { "Rio Grande at Embudo", "Year 2005", "Month Year Day Time CFS",
                "--- ---- --- ---- ---", "Jan 2005 01 00:00 100", "Jan 2005 02 00:00 110", "Feb 2005 01 00:00 200" });
            WhenShown<InflowEditor>(delegate(InflowEditor f)
            {
                ((TextBox)Get(f, "txtName")).Text = "Embudo";
                ((TextBox)Get(f, "txtStartYear")).Text = "2005";
                ((TextBox)Get(f, "txtEndYear")).Text = "2005";
                // The period is set before the import so that 2005 is within the inflow data's
                // range.
                Click(f, "bSetPeriod");
                ((TextBox)Get(f, "txtSS")).Text = gage;
                Click(f, "bImport");
                Click(f, "bOK");
            });
            DoubleClick(n);
            Assert.AreEqual("Embudo", n.Data.name);
            Assert.AreEqual(2005, n.Data.startYear);
            // January averages (100 + 110) / 2 = 105, and that value goes to every January day, 31
            // January included; February has one row, 200.
            Assert.AreEqual(105f, n.Data.GetInflow(new DateTime(2005, 1, 1)));
            Assert.AreEqual(105f, n.Data.GetInflow(new DateTime(2005, 1, 31)));
            Assert.AreEqual(200f, n.Data.GetInflow(new DateTime(2005, 2, 28)));

            gage = Path.Combine(dir, "embudo2.txt");
            // A second file with a blank title line and a single row.
            File.WriteAllLines(gage, new string[] { "", "Year 2005", "---", "Jan 2005 01 00:00 999" });
            WhenShown<InflowEditor>(delegate(InflowEditor f)
            {
                ((TextBox)Get(f, "txtSS")).Text = gage;
                Click(f, "bImport");
                // The import shows in the editor's inflowData at once, yet after Cancel the node
                // still holds 105, so the editor edits a copy.
                Assert.AreEqual(999f, f.inflowData.GetInflow(new DateTime(2005, 1, 1)));
                Click(f, "bCancel");
            });
            DoubleClick(n);
            Assert.AreEqual(105f, n.Data.GetInflow(new DateTime(2005, 1, 1)));
        }

        /// <summary>
        /// A workbook through the Excel stand-in (a .csv is one sheet named after the file): the
        /// year above the "Jan" header, then one column per month and one row per day; a blank
        /// day leaves the later days where they are.
        /// </summary>
        [Test]
        public void InflowEditorImportsGageWorkbookAndKeepsItsSheet()
        {
            InflowNode n = (InflowNode)Add("Inflow");
            string book = Path.Combine(dir, "gage.xls.csv");
            List<string> rows = new List<string> { "Day,2006 Embudo", ",Jan,Feb" };
            for (int d = 1; d <= 31; d++)
                rows.Add(d + "," + (d == 15 ? "" : (100 + d).ToString()) + "," + (d <= 28 ? (200 + d).ToString() : ""));
            File.WriteAllLines(book, rows.ToArray());
            // The workbook path is set on the data before the editor opens, so the editor reads it
            // without typing a path.
            n.Data.inflowSpreadsheet = book;
            WhenShown<InflowEditor>(delegate(InflowEditor f)
            {
                ((TextBox)Get(f, "txtStartYear")).Text = "2006";
                ((TextBox)Get(f, "txtEndYear")).Text = "2006";
                Click(f, "bSetPeriod");
                Click(f, "bImport");
                Click(f, "bOK");
            });
            DoubleClick(n);
            // The sheet name is the file name without ".csv".
            Assert.AreEqual("gage.xls", n.Data.inflowWorksheet);
            Assert.AreEqual(101f, n.Data.GetInflow(new DateTime(2006, 1, 1)));
            // Jan 16 holds 116 from row 16, so the blank on day 15 does not shift the later days
            // up.
            Assert.AreEqual(116f, n.Data.GetInflow(new DateTime(2006, 1, 16)));
            // February's values stop at day 28; the blank cells for days 29 to 31 do not affect 28
            // February.
            Assert.AreEqual(228f, n.Data.GetInflow(new DateTime(2006, 2, 28)));
        }

        [Test]
        public void SummaryGridsWriteBackToNodesAndLinks()
        {
            StreamNode a = (StreamNode)Add("Canal");
            StreamNode b = (StreamNode)Add("Lateral");
            ReturnFlowNode rf = (ReturnFlowNode)Add("Return Flow");
            rf.Data.rfDaily.AddRange(new float[] { 50, 50 });
            form.container.ExecuteCommand(new ConnectNodesCommand(a, b));

            WhenShown<Form>(delegate(Form f)
            {
                // Row 0 holds the headers, and rows 1 and 2 are a and b; column 0 holds the name,
                // hence the 1 + field index. The write-back happens on the edit itself, before the
                // form closes.
                Edit((IDSGrid)f.Controls[0], 2, 1 + (int)StreamData.fields.appEff, "0.8");
                f.Close();
            });
            Menu("&Stream Summary...");
            Assert.AreEqual(0.8f, b.Data.appEff);

            WhenShown<Form>(delegate(Form f)
            {
                IDSGrid grid = (IDSGrid)f.Controls[0];
                // Each return-flow day has its own column, headed "Day n"; row 1 is the single
                // return-flow node.
                Assert.AreEqual("Day 2", grid[0, 2].Value);
                Edit(grid, 1, 2, "30");
                f.Close();
            });
            Menu("&Return Flow Summary...");
            Assert.AreEqual(new List<float> { 50, 30 }, rf.Data.rfDaily);

            WhenShown<Form>(delegate(Form f)
            {
                // Row 1 is the only link, a to b; the column is found the same way as in the
                // stream grid.
                Edit((IDSGrid)f.Controls[0], 1, 1 + (int)StreamLinkData.fields.inflowMax, "40");
                f.Close();
            });
            form.tsbStreamConnectionsSummary.PerformClick();
            Assert.AreEqual(40f, ((StreamLinkData)SWAP_Project.self.lm.GetLink(a, b)).inflowMax);
        }

        [Test]
        public void CustomizeRedrawsLinksInTheNewStyle()
        {
            StreamNode a = (StreamNode)Add("Canal");
            StreamNode b = (StreamNode)Add("Canal");
            // b is moved to 400,40 so that the link is long and its midpoint lies clear of both
            // nodes.
            form.container.ExecuteCommand(new MoveNodeCommand(b.ID, b.NodeRect, new Rectangle(400, 40, 32, 32)));
            form.container.ExecuteCommand(new ConnectNodesCommand(a, b));
            WhenShown<CustomizeEditor>(delegate(CustomizeEditor f)
            {
                ((Button)Get(f, "bStreamColor")).ForeColor = Color.Red;
                ((TextBox)Get(f, "txtStreamWidth")).Text = "6.5";
                Click(f, "bOK");
            });
            Menu("&Customize Links...");
            Assert.AreEqual(6.5f, SWAP_Project.self.GetPenThickness(b, a));

            Bitmap bmp = new Bitmap(form.container.Width, form.container.Height);
            form.container.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
            Link l = SWAP_Project.self.lm.GetLink(a, b);
            PointF mid = new PointF((l.vertexList[0].X + l.vertexList[l.vertexList.Count - 1].X) / 2,
                (l.vertexList[0].Y + l.vertexList[l.vertexList.Count - 1].Y) / 2);
            // With a 6.5 px pen the line reaches about 3.25 px on each side of its centre, so the
            // pixel 2 px below the midpoint of the first and last vertices lies inside the red
            // line.
            Assert.AreEqual(Color.Red.ToArgb(), bmp.GetPixel((int)mid.X, (int)mid.Y + 2).ToArgb());
        }

        [Test]
        public void ImportNetworkFromText()
        {
            string fname = Path.Combine(dir, "network.txt");
            File.WriteAllLines(fname, new string[] {
                "StreamNode", "name = Acequia Madre", "1 3.5 0 10 0.01 0.7 1 50 20 1 3", "1 1 1 1 1 0 0",
                "",
                "DemandNode", "name = Farm 1", "periods = 1", "period 1 = 2005 2006", "groups = 2", "group 1 fields = 1",
                "Alfalfa 0.6 loam", "40 45", "group 2 fields = 1", "Chile 0.5 sand", "20 25",
                "InflowNode", "name = Embudo gage",
                "ReturnFlowNode", "name = Drain 1", "60 30 10",
                "LabelNode", "North", "", "system", "<end label>" });
            // The text holds five node blocks; the lines under each header are read by that node's
            // importer.
            form.ImportNetwork(fname);

            List<Node> nodes = SWAP_Project.self.NodeList;
            Assert.AreEqual(5, nodes.Count);
            StreamNode s = (StreamNode)nodes[0];
            Assert.AreEqual("Acequia Madre", s.Data.name);
            Assert.AreEqual(StreamData.StreamTypes.LATERAL, s.Data.streamType);
            Assert.AreEqual(50f, s.Data.inflowMax);
            // The seven flags match the second numeric line of the stream block.
            Assert.AreEqual(new bool[] { true, true, true, true, true, false, false }, s.Data.weeklyIrrigSchedule);
            Assert.AreEqual("stream_lateral", s.ImageFname);
            DemandData d = (DemandData)nodes[1].NodeData;
            Assert.AreEqual("Farm 1", d.name);
            Assert.AreEqual("Alfalfa", d.fieldList[0].cropType);
            Assert.AreEqual(45f, d.fieldList[0].acres[1][1]);
            Assert.AreEqual("Chile", d.fieldList[1].cropType, "each group adds its own fields");
            Assert.AreEqual("Embudo gage", nodes[2].NodeData.name);
            Assert.AreEqual(new List<float> { 60, 30, 10 }, ((ReturnFlowNode)nodes[3]).Data.rfDaily);
            // The blank line inside the label block does not appear in the imported text; the
            // lines are joined with "\n".
            Assert.AreEqual("North\nsystem", ((LabelNode)nodes[4]).Label);

            // nodes is the project's own list, so it shows the undo; one Undo drops the count from
            // 5 to 4.
            form.container.Undo();
            Assert.AreEqual(4, nodes.Count);
        }
    }
}

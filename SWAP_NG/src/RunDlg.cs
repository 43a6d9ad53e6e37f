/*
 * Runs the irrigation scheduler and shows its results in the dialog's grid. The Run button checks
 * the year, sets the run mode, builds the bottom-node list and passes the start date, end date and
 * mode to a BackgroundWorker, which calls proj.CalculateSchedule through the progress dialog. The
 * worker fills the shared irrDate, irrLength, resultsList and systemIDs lists, and RunFinished
 * then writes the summary and rebinds the grid. As IObjectGridData the form answers RowCount,
 * ColumnCount, GetRowName, GetValue and the colour queries. Those members all depend on one row
 * layout, set by the view index (equal to a RunDataEnum value), proj.runMode and the system
 * filter. The results also go to Excel, as a copy of the grid or as calendars, and to graphs.
 */
using IDS;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid;
using SWAP_NG.Data;
using SWAP_NG.Nodes;
using SWAP_NG.Miscellaneous;
using SWAP_NG.MiscForms;

using NodeContainer;

namespace SWAP_NG
{
    public partial class RunDlg : Form, IObjectGridData
    {
        /// <summary>
        /// Project that is scheduled and read for display. It is set in the constructor and used by
        /// almost every member, so none of them can run before construction finishes.
        /// </summary>
        public SWAP_Project proj = null;

        /// <summary>
        /// Native unit of each view, indexed by the RunDataEnum value, which is also the
        /// cmbViewMode index. UpdateUnitsUI, ApplyUnitsConversion and bGraph_Click read it by
        /// SelectedIndex.
        /// </summary>
        public RunDataUnitsEnum[] paramUnits;

        /// <summary>
        /// Progress window built around bw in the constructor. bRun_Click starts runs through it
        /// and it calls back RunFinished.
        /// </summary>
        private ProgressDlg progDlg = null;

        /// <summary>
        /// Worker that runs CalculateSchedule off the UI thread. It reports progress and accepts
        /// cancellation, which bCancel_Click and bRun_Click both request.
        /// </summary>
        private BackgroundWorker bw = new BackgroundWorker();

        /// <summary>
        /// True while the grid shows no valid results: at start, and again after each year change.
        /// bRun_Click clears it. While it is true GetBGColor leaves every cell uncoloured, and a
        /// view change rebinds only the Current Conditions view.
        /// </summary>
        private bool needRun = true;

        public delegate void FinishedDelegate();
        /// <summary>
        /// Raised at the end of RunFinished, only after a successful run. GenerateSchedules hooks
        /// it once to export calendars.
        /// </summary>
        public event FinishedDelegate finishedDelegate;

        /// <summary>
        /// GetBGColor returns these for irrigation state and stress. ExportToCalendar compares a
        /// cell's colour with the four irrigating ones to decide whether to fill the day green.
        /// </summary>
        private Color color_irrigating = Color.LightGreen;
        private Color color_irrigating_trigger = Color.YellowGreen;
        private Color color_trigger = Color.Yellow;
        private Color color_stressed = Color.Red;
        private Color color_irrigating_stress = Color.Violet;
        private Color color_irrigating_trigger_stress = Color.Wheat;
        private Color color_trigger_stress = Color.LightSalmon;

        /// <summary>
        /// Single day chooser reused for every run. RunFinished clears and refills its summary
        /// text, and its slider drives proj.OutputDay through tbOutput_ValueChanged.
        /// </summary>
        public DayChooserDlg outputDayChooser = new DayChooserDlg();

        /// <summary>
        /// The int values matter: the constructor adds only Ac_Ft and CFS to cmbUnits, in this
        /// order, so a unit's value 0 or 1 doubles as its cmbUnits index.
        /// </summary>
        public enum RunDataUnitsEnum
        {
            [System.ComponentModel.Description("Acre-Feet")]
            Ac_Ft,
            [System.ComponentModel.Description("CFS")]
            CFS,
            [System.ComponentModel.Description("Inches")]
            Inches,
            [System.ComponentModel.Description("%")]
            Percent,
            [System.ComponentModel.Description("Days")]
            Days,
            [System.ComponentModel.Description("On/Off")]
            On_Off,
            [System.ComponentModel.Description("None")]
            None
        }

        /// <summary>
        /// The constructor fills cmbViewMode from this enum in order, so each value equals its
        /// combo index and is cast to and from SelectedIndex throughout. Every value below STATS is
        /// a day-by-day view; STATS has one column per statistic.
        /// </summary>
        public enum RunDataEnum
        {
            [System.ComponentModel.Description("Current Conditions")]
            CURRENTCOND, // 0
            [System.ComponentModel.Description("RAM")]
            RAM, // 1
            [System.ComponentModel.Description("RAM Available (%)")]
            RAM_FRAC, // 2
            [System.ComponentModel.Description("Flow in Canal")]
            FLOW, // 3
            [System.ComponentModel.Description("Flow Running Total")]
            FLOW_RUNNING_TOTAL, //4
            [System.ComponentModel.Description("Unused Flow")]
            FLOW_AT_BOTTOM,  //5
            [System.ComponentModel.Description("On (1 = yes, 0 = no)")]
            ON,  //6
            [System.ComponentModel.Description("Conveyance Loss to Downstream Nodes")]
            CONLOSS,  //7
            [System.ComponentModel.Description("Water Loss Due to Inefficiency")]
            APPEFF,  //8
            [System.ComponentModel.Description("Rank (lower values better)")]
            RANK,  //9
            [System.ComponentModel.Description("Done With Rotation (1 = yes)")]
            DONE_WITH_ROT,  //10
            [System.ComponentModel.Description("Days to Moisture Depletion")]
            NDAYS,  //11
            [System.ComponentModel.Description("Flow for Irrigation")]
            FLOW_TO_IRR,  //12
            [System.ComponentModel.Description("Groundwater Flow for Irrigation")]
            GW_FLOW_TO_IRR,  // 13
            [System.ComponentModel.Description("TAM")]
            TAM, // 14
            [System.ComponentModel.Description("Crop Irrigation Requirement")]
            NIR, // 15
            [System.ComponentModel.Description("Utilization of Canal Capacity (%)")]
            IRR_CAP,  // 16
            [System.ComponentModel.Description("Seasonal Totals")]
            STATS // 17
        }

        /// <summary>
        /// In Operational mode each inflow and tail-inflow node gets one row per string here. Row
        /// index modulo this length picks the FlowTypeEnum value with the same position.
        /// </summary>
        public static string[] InFlowTypeString =
        {
            "Actual Inflow",
            "Required Inflow",
            "In Channel Excess Flow",
        };

        /// <summary>
        /// Labels return-flow inflow nodes and tail nodes in the same three row positions that
        /// InFlowTypeString uses for ordinary inflow nodes.
        /// </summary>
        public static string[] ReturnFlowTypeString =
        {
            "Return Flow",
            "Irrigation Diversion",
            "Excess Return Flow",
        };

        /// <summary>
        /// The Flow At Bottom view has three rows per bottom node, in this order, matching
        /// BottomFlowTypeEnum.
        /// </summary>
        public static string[] BottomFlowTypeString =
        {
            "Excess In Channel Excess",
            "Return Flow",
            "Total",
        };


        /// <summary>
        /// Value equals row index modulo the InFlowTypeString length in Operational mode. Planning
        /// mode fixes it at Flow_Demand, except for rows that GetValue switches to Flow_Available.
        /// </summary>
        public enum FlowTypeEnum
        {
            Flow_Available,
            Flow_Demand,
            Flow_Excess,
        }


        /// <summary>
        /// Value equals row index modulo three in the Flow At Bottom view. GetValue computes Net
        /// from the In_Channel_Total row two rows earlier.
        /// </summary>
        public enum BottomFlowTypeEnum
        {
            In_Channel_Total,
            Return_Flow_Total,
            Net
        }

        public RunDlg(SWAP_Project theproj, string title)
        {
            InitializeComponent();

            scheduleTitle = title;

            // One slot per RunDataEnum name, 18 in all. Every slot is assigned below, so no view
            // falls back to the default value Ac_Ft.
            paramUnits = new RunDataUnitsEnum[Enum.GetNames(typeof(RunDataEnum)).GetLength(0)];

            paramUnits[(int)RunDataEnum.APPEFF] = RunDataUnitsEnum.CFS;
            paramUnits[(int)RunDataEnum.CONLOSS] = RunDataUnitsEnum.CFS;
            paramUnits[(int)RunDataEnum.CURRENTCOND] = RunDataUnitsEnum.On_Off;
            paramUnits[(int)RunDataEnum.DONE_WITH_ROT] = RunDataUnitsEnum.On_Off;
            paramUnits[(int)RunDataEnum.FLOW] = RunDataUnitsEnum.CFS;
            paramUnits[(int)RunDataEnum.FLOW_AT_BOTTOM] = RunDataUnitsEnum.CFS;
            paramUnits[(int)RunDataEnum.FLOW_RUNNING_TOTAL] = RunDataUnitsEnum.CFS;
            paramUnits[(int)RunDataEnum.FLOW_TO_IRR] = RunDataUnitsEnum.CFS;
            paramUnits[(int)RunDataEnum.GW_FLOW_TO_IRR] = RunDataUnitsEnum.CFS;
            paramUnits[(int)RunDataEnum.IRR_CAP] = RunDataUnitsEnum.Percent;
            paramUnits[(int)RunDataEnum.NDAYS] = RunDataUnitsEnum.Days;
            paramUnits[(int)RunDataEnum.NIR] = RunDataUnitsEnum.Ac_Ft;
            paramUnits[(int)RunDataEnum.ON] = RunDataUnitsEnum.On_Off;
            paramUnits[(int)RunDataEnum.RAM] = RunDataUnitsEnum.Ac_Ft;
            paramUnits[(int)RunDataEnum.RAM_FRAC] = RunDataUnitsEnum.Percent;
            paramUnits[(int)RunDataEnum.RANK] = RunDataUnitsEnum.None;
            paramUnits[(int)RunDataEnum.STATS] = RunDataUnitsEnum.None;
            paramUnits[(int)RunDataEnum.TAM] = RunDataUnitsEnum.Ac_Ft;

            // Replaces the items set in the designer with the enum descriptions, so item order is
            // exactly the enum order.
            cmbViewMode.Items.Clear();
            foreach (RunDataEnum dt in Enum.GetValues(typeof(RunDataEnum)))
                cmbViewMode.Items.Add(IDS.EnumUtils.GetDescription(dt));

            // Only Acre-Feet and CFS are offered, giving items 0 and 1, which equal the enum
            // values ApplyUnitsConversion compares SelectedIndex with.
            cmbUnits.Items.Clear();
            foreach (RunDataUnitsEnum dt in Enum.GetValues(typeof(RunDataUnitsEnum)))
            {
                if (dt == RunDataUnitsEnum.Ac_Ft || dt == RunDataUnitsEnum.CFS)
                    cmbUnits.Items.Add(IDS.EnumUtils.GetDescription(dt));
            }

            proj = theproj;

            // Index 1 is Planning, the second designer item.
            cmbMode.SelectedIndex = 1;
            cmbUnits.SelectedIndex = (int)RunDataUnitsEnum.Ac_Ft;
            // Setting the text raises txtPrecision_TextChanged, so the grid's precision starts at
            // 0 decimals.
            txtPrecision.Text = "0";

            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);

            // The day chooser's slider is hooked once here, not on each opening, so one slider
            // change runs the handler once.
            outputDayChooser.tbOutput.ValueChanged += new EventHandler(tbOutput_ValueChanged);

            // The progress dialog is built once around the same worker and is reused for every
            // run.
            progDlg = new ProgressDlg(bw);
        }

        /// <summary>
        /// Combines the selected year with the "month/day" text of txtStart. Example: year 2015 and
        /// "3/1" give March 1, 2015. With no year selected it returns the default DateTime.
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                if (cmbYear.SelectedItem == null)
                    return new DateTime();

                int year = (int)cmbYear.SelectedItem;

                // Empty pieces are dropped, so "3//1" still parses as month 3, day 1. Non-numeric
                // text makes int.Parse throw a FormatException, which ColumnCount catches.
                string[] stringSplit = txtStart.Text.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                int mon = int.Parse(stringSplit[0]);
                int day = int.Parse(stringSplit[1]);

                try
                {
                    // A month or day out of range, such as "2/30", throws here. The user is shown
                    // a message and the default DateTime is returned.
                    return new DateTime(year, mon, day);
                }
                catch (ArgumentOutOfRangeException)
                {
                    MessageBox.Show("Invalid start date.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return new DateTime();
                }
            }
        }

        /// <summary>
        /// Same parsing as StartDate, applied to txtEnd with the same year, so a run never crosses
        /// a year boundary.
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                if (cmbYear.SelectedItem == null)
                    return new DateTime();

                int year = (int)cmbYear.SelectedItem;

                string[] stringSplit = txtEnd.Text.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                int mon = int.Parse(stringSplit[0]);
                int day = int.Parse(stringSplit[1]);

                try
                {
                    return new DateTime(year, mon, day);
                }
                catch (ArgumentOutOfRangeException)
                {
                    MessageBox.Show("Invalid start date.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return new DateTime();
                }
            }
        }

        /// <summary>
        /// Requests cancellation of a run still going and hides the dialog. The form and its
        /// results stay alive for the next showing.
        /// </summary>
        private void bCancel_Click(object sender, EventArgs e)
        {
            bw.CancelAsync();
            this.Hide();
        }

        private void bRun_Click(object sender, EventArgs e)
        {
            // Runs need a year because StartDate and EndDate take it from cmbYear.
            if (cmbYear.SelectedIndex < 0)
            {
                MessageBox.Show("Please select the simulation year.", "Run Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Cleared before the run so that RunFinished's rebinding and later view changes treat
            // the grid as holding results.
            needRun = false;
            // A run still in progress is cancelled, and messages are pumped until the worker
            // stops, because a busy BackgroundWorker cannot be started again.
            if (bw.IsBusy)
            {
                bw.CancelAsync();

                while (bw.IsBusy)
                    Application.DoEvents();
            }

            // The mode is chosen by the combo's text and stored on the project. From then on
            // RowCount, GetRowName, GetValue and GetBGColor lay out rows by proj.runMode, not by
            // the combo.
            proj.runMode = (cmbMode.Text == "Operations" ? SWAP_Project.RunMode.Operational : SWAP_Project.RunMode.Planning);

            // Need to build node list:
            proj.BuildBottomNodeList();

            // The dates are read here on the UI thread and packed by position (0 start, 1 end, 2
            // mode), the order bw_DoWork unpacks them in.
            DateTime startDate = StartDate;
            DateTime endDate = EndDate;
            progDlg.Run(new object[] { startDate, endDate, proj.runMode }, RunFinished);
        }

        /// <summary>
        /// Called by progDlg after the worker stops. On success it fills the day-chooser summary,
        /// refreshes the system list and opens the chooser. The grid is rebound either way; after
        /// a successful run finishedDelegate is raised.
        /// </summary>
        private void RunFinished(bool success)
        {
            // The progress dialog is hidden first so the summary and chooser it opens are not
            // covered.
            progDlg.Hide();

            // The previous run's summary is cleared, so a failed run leaves the chooser empty.
            outputDayChooser.Clear();

            // Set 0's total decides whether any summary is written. Each set's average divides its
            // own total by its own count. Example: lengths of 5, 4 and 6 show 5.0 days.
            int irrTotalDays = 0;
            // The irr lists are parallel by set index: set 0 is the main system, and set k belongs
            // to the system whose top node ID is systemIDs[k].
            if (success)
            {
                // Init day chooser
                for (int i = 0; i < irrDate[0].Count; i++)
                    irrTotalDays += irrLength[0][i];

                // A summary is written only when the main set has irrigation days. Otherwise a
                // single empty highlighted entry is added.
                if (irrTotalDays > 0)
                {
                    // Each extra set is headed by its top stream node's name and separated from
                    // the previous block by a blank line.
                    for (int setID = 0; setID < irrDate.Count; setID++)
                    {
                        string systemName = "Main";

                        if (setID > 0)
                        {
                            int nodeID = systemIDs[setID];
                            StreamNode sn = proj.container.GetNodeFromID(nodeID) as StreamNode;

                            systemName = sn.NodeData.name;

                            outputDayChooser.NewLine();
                        }

                        int setDays = 0;
                        foreach (int len in irrLength[setID])
                            setDays += len;
                        // Max with 1 avoids dividing by zero for a set with no irrigation events;
                        // such a set reports 0. The result is rounded to one decimal.
                        float avgDays = (float)Math.Round((float)setDays / Math.Max(irrDate[setID].Count, 1), 1);

                        outputDayChooser.AddOutput(systemName + ": Average irrigation duration is ", false);
                        outputDayChooser.AddOutput(avgDays.ToString(), true);
                        outputDayChooser.AddOutput(" Days", false);
                        outputDayChooser.NewLine();

                        for (int i = 0; i < irrDate[setID].Count; i++)
                        {
                            // Events are numbered from 1 in the listing.
                            int currIrrID = i + 1;

                            outputDayChooser.AddOutput(currIrrID.ToString() + ". " + irrDate[setID][i].ToShortDateString() + ": ", false);

                            outputDayChooser.AddOutput(irrLength[setID][i].ToString(), true);
                            outputDayChooser.AddOutput(" days of irrigation", false);

                            TimeSpan diff;
                            int daysIdle;
                            // Idle days are the gap between this event's start and the next start,
                            // less this event's length. Example: starts on 6/1 and 6/10 with
                            // length 4 give 9 - 4 = 5 idle days. The last event has no idle count.
                            if (i < irrDate[setID].Count - 1)
                            {
                                diff = irrDate[setID][i + 1] - irrDate[setID][i];
                                daysIdle = diff.Days - irrLength[setID][i];

                                outputDayChooser.AddOutput(" and ", false);
                                outputDayChooser.AddOutput(daysIdle.ToString(), true);
                                outputDayChooser.AddOutput(" idle.", false);
                            }

                            outputDayChooser.NewLine();
                        }
                    }
                }
                else
                {
                    outputDayChooser.AddOutput("", true);
                }

                // The system filter list is rebuilt from the new systemIDs.
                UpdateSystemUI();

                // Clicking the button configures the chooser for the run's dates and shows it.
                bOutputByDay.PerformClick();
            }

            // The grid is rebound even after a failure. bw_DoWork nulls irrDate then, so RowCount
            // gives no rows in any view but Current Conditions.
            grdRun.DataSource = this;

            if (success && finishedDelegate != null)
                finishedDelegate();
        }

        /// <summary>
        /// Item 0 is "Show All". Item i + 1 names systemIDs[i], with ID 0 shown as "Main", which is
        /// the order cmbSystem_SelectedIndexChanged maps back.
        /// </summary>
        private void UpdateSystemUI()
        {
            cmbSystem.Items.Clear();
            cmbSystem.Items.Add("Show All");

            foreach (int systemID in systemIDs)
            {
                if (systemID == 0)
                {
                    cmbSystem.Items.Add("Main");
                }
                else
                {
                    StreamNode sn = proj.container.GetNodeFromID(systemID) as StreamNode;

                    cmbSystem.Items.Add(sn.NodeData.name);
                }
            }
        }

        /// <summary>
        /// These four are written by CalculateSchedule on the worker thread and read on the UI
        /// thread after RunFinished. A null irrDate means no usable results.
        /// </summary>
        List<List<DateTime>> irrDate = null;
        List<List<int>> irrLength = null;
        List<int> systemIDs = null;
        List<SWAP_Project.RunReturnCode> resultsList = null;
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            object[] args = e.Argument as object[];

            DateTime startD = (DateTime)args[0];
            DateTime endD = (DateTime)args[1];
            SWAP_Project.RunMode rm = (SWAP_Project.RunMode)args[2];

            // e.Result is 0 for a completed schedule and 1 for a failed one.
            bool result = proj.CalculateSchedule(startD, endD, rm, worker, out irrDate, out irrLength, out resultsList, out systemIDs);
            if (result)
                e.Result = 0;
            else
            {
                e.Result = 1;
                // Clearing irrDate marks the results as unusable for RowCount.
                irrDate = null;
            }
        }

        /// <summary>
        /// Each time the dialog becomes visible, the year list and default dates are refreshed from
        /// the project.
        /// </summary>
        private void RunDlg_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                // A start year of 0 or less means the project has no demand or inflow data, so
                // runs are refused with a message.
                if (proj.GetStartYear() > 0)
                {
                    proj.CheckForWarnings();

                    // Get some info so we can reset the UI
                    int currYear = cmbYear.SelectedItem == null ? 0 : (int)cmbYear.SelectedItem;
                    // Example: years 2010 to 2015 give 6 entries.
                    int currYearCnt = proj.GetEndYear() - proj.GetStartYear() + 1;
                    // Reset the year choices if we need to
                    if (cmbYear.Items.Count == 0 || cmbYear.Items.Count != currYearCnt || (int)cmbYear.Items[0] != proj.GetStartYear())
                    {
                        cmbYear.Items.Clear();

                        for (int i = proj.GetStartYear(); i <= proj.GetEndYear(); i++)
                            cmbYear.Items.Add(i);

                        // set the item if it's still valid;
                        if (currYear > 0)
                            cmbYear.SelectedItem = currYear;
                        else if (cmbYear.Items.Count > 0)
                            cmbYear.SelectedIndex = cmbYear.Items.Count - 1;
                    }

                    // Default season dates are set only when the start field is empty, so edited
                    // dates survive hiding and showing.
                    if (txtStart.Text == "")
                    {
                        txtStart.Text = "3/1";
                        txtEnd.Text = "10/31";
                    }
                }
                else
                    MessageBox.Show("No run can be performed until demand data or inflow data have been added.");
            }
        }

        private void cmbViewMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The unit and precision changes below rebuild the grid, so its columns must already
            // be the new view's (Seasonal Totals has other columns than the day views).
            grdRun.BuildColumns();

            // Day views get a total column; only Flow Running Total accumulates along the row.
            // Views whose native unit is Acre-Feet or CFS also switch the units combo to that
            // unit, which rebuilds the grid through cmbUnits_SelectedIndexChanged.
            if (cmbViewMode.SelectedIndex < (int)RunDataEnum.STATS)
            {
                grdRun.RunningTotal = cmbViewMode.SelectedIndex == (int)RunDataEnum.FLOW_RUNNING_TOTAL;
                grdRun.AddTotalColumn = true;

                if (cmbViewMode.SelectedIndex < paramUnits.GetLength(0) && (int)paramUnits[cmbViewMode.SelectedIndex] < cmbUnits.Items.Count)
                    cmbUnits.SelectedIndex = (int)paramUnits[cmbViewMode.SelectedIndex];
            }
            else
            {
                grdRun.RunningTotal = false;
                grdRun.AddTotalColumn = false;
            }

            // Flow Running Total forces one decimal. The explicit UpdatePrecision call is needed
            // because setting Text to "1" when it already reads "1" raises no TextChanged.
            if (cmbViewMode.SelectedIndex == (int)RunDataEnum.FLOW_RUNNING_TOTAL)
            {
                txtPrecision.Text = "1";
                UpdatePrecision(false);
            }

            // Must run before the rebuild, since the Enabled state it sets decides whether
            // GetValue converts units.
            UpdateUnitsUI();

            // Once a run exists, every view is rebuilt from its results. Before that only Current
            // Conditions, which RowCount allows without results, is rebound so it can be edited.
            if (!needRun)
            {
                grdRun.BuildColumns();
                grdRun.BuildGrid();
            }
            else
            {
                if (cmbViewMode.SelectedIndex == (int)RunDataEnum.CURRENTCOND)
                    grdRun.DataSource = this; // we might need to show 'em again
            }
        }

        private void cmbUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A full rebuild makes GetValue read the new unit through ApplyUnitsConversion.
            grdRun.BuildGrid();
        }

        private void cmbYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Need to update this data if we change the year.
            needRun = true;
            // Results belong to one year, so the grid is unbound and needRun set until the next
            // run.
            grdRun.DataSource = null;

            List<string> messages = new List<string>();
            List<NodeContainer.Node> nodeErrors = new List<NodeContainer.Node>();

            // Demand gaps for the chosen year are collected. If any exist, a navigation form lists
            // them, and double-clicking an entry opens that node's editor.
            proj.FindEmptyDemands((int)cmbYear.SelectedItem, ref messages, ref nodeErrors);

            if (messages.Count > 0)
            {
                ErrorNavForm errorForm = new ErrorNavForm();
                errorForm.SetLists(messages, nodeErrors);
                errorForm.lbErrors.DoubleClick += new EventHandler(navFormErrorList_DoubleClick);
                errorForm.Show();
                errorForm.Focus();
            }
        }

        private void UpdateUnitsUI()
        {
            // Units can be chosen only for views measured in Acre-Feet or CFS.
            // ApplyUnitsConversion checks this Enabled flag, so disabling also turns conversion
            // off.
            cmbUnits.Enabled = cmbViewMode.SelectedIndex < paramUnits.GetLength(0) && (paramUnits[cmbViewMode.SelectedIndex] == RunDataUnitsEnum.Ac_Ft ||
                                                           paramUnits[cmbViewMode.SelectedIndex] == RunDataUnitsEnum.CFS);
        }

        private void txtPrecision_TextChanged(object sender, EventArgs e)
        {
            UpdatePrecision(true);
        }

        /// <summary>
        /// Integer text sets the grid precision. Text that int.Parse rejects, including an empty
        /// box, sets -1. updateGrid is false where the caller rebuilds the grid itself.
        /// </summary>
        private void UpdatePrecision(bool updateGrid)
        {
            try
            {
                int p = int.Parse(txtPrecision.Text);
                grdRun.Precision = p;
            }
            catch (FormatException)
            {
                grdRun.Precision = -1;
            }

            if (updateGrid)
                grdRun.BuildGrid();
        }

        private void RunDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is cancelled and the dialog only hidden, so the form, its worker and its
            // results are kept for reuse.
            this.Visible = false;
            e.Cancel = true;
        }

        private void bExport_Click(object sender, EventArgs e)
        {
            Export();
        }

        private void bCalendar_Click(object sender, EventArgs e)
        {
            // Every stream node's name is offered along with the project's canal groups. The
            // chosen group and month index go to ExportToCalendar, where index 0 means every
            // month.
            List<string> streamNames = new List<string>();
            foreach (StreamNode sn in SWAP_Project.self.StreamNodes)
            {
                streamNames.Add(sn.Data.name);
            }

            CalendarExportForm exportDlg = new CalendarExportForm(SWAP_Project.self.canalGroups, streamNames);

            if (exportDlg.ShowDialog() == DialogResult.OK)
            {
                ExportToCalendar((string)exportDlg.cmbGroup.SelectedItem, exportDlg.cmbMonth.SelectedIndex);
            }
        }

        /// <summary>
        /// Writes a calendar workbook from the current view's grid values: one sheet per selected
        /// canal group, a block for each of its stream nodes, one calendar per month, then a
        /// summary. month 0 means every month in the run; k means calendar month k only.
        /// </summary>
        private void ExportToCalendar(string selectedGroup, int month)
        {
            // Only day views can be laid out on a calendar, because Seasonal Totals columns are
            // statistics, not days.
            if (cmbViewMode.SelectedIndex < (int)RunDataEnum.STATS)
            {
                // Excel is started visible with a new workbook, so the user sees the calendars as
                // they are written.
                Microsoft.Office.Interop.Excel.Application xlApp = new Microsoft.Office.Interop.Excel.ApplicationClass();

                xlApp.Visible = true;

                object misValue = System.Reflection.Missing.Value;
                Microsoft.Office.Interop.Excel.Workbook xlWorkBook = xlApp.Workbooks.Add(misValue);

                Microsoft.Office.Interop.Excel.Range xlRange = null;
                int rowOffset = 1;
                // Each group that matches the selection, or every group for "<All>", gets a new
                // sheet named by its key. Row placement restarts at the top of each sheet.
                foreach (string key in SWAP_Project.self.canalGroups.Keys)
                {
                    xlRange = null;
                    rowOffset = 1;

                    if (selectedGroup == key || selectedGroup == "<All>")
                    {
                        Microsoft.Office.Interop.Excel.Worksheet xlWorkSheet = xlWorkBook.Worksheets.Add(misValue, misValue, misValue, misValue) as Microsoft.Office.Interop.Excel.Worksheet;
                        xlWorkSheet.Name = key;

                        // Holds the top-left cell of the current month block: [0] is its row and
                        // [1] its column.
                        int[] newOffset = new int[2];

                        foreach (string nodeName in SWAP_Project.self.canalGroups[key])
                        {
                            // Names not found as stream nodes are skipped silently.
                            NodeContainer.Node n = SWAP_Project.self.GetNodeFromName(nodeName, typeof(StreamNode));
                            if (n == null)
                                continue;

                            StreamNode sn = n as StreamNode;

                            // The node's row is found by its displayed row name in the current
                            // view. If it has no row there, a message names it and it is skipped.
                            int rowNum = GetRowFromNode(n as StreamNode);
                            if (rowNum < 0)
                            {
                                MessageBox.Show("Can't find " + n.NodeData.name);

                                continue;
                            }

                            rowOffset += 2;

                            // The title starts at column 8 when two columns of months are laid
                            // out, and at column 4 for a single month.
                            int colOffset = 8;
                            if (month > 0)
                                colOffset = 4;

                            // Post headers
                            xlRange = xlWorkSheet.Cells[rowOffset, colOffset] as Microsoft.Office.Interop.Excel.Range;
                            xlRange.Value2 = "Provisional Schedule For " + n.NodeData.name + " For Year " + StartDate.Year.ToString();
                            xlRange.Font.Size = 18;

                            xlRange = xlWorkSheet.Cells[rowOffset + 1, colOffset + 2] as Microsoft.Office.Interop.Excel.Range;
                            xlRange.Value2 = "Total Acres";
                            xlRange.Font.Size = 18;

                            // The acreage for the run year is shown in the title and reused in the
                            // summary.
                            float acreage = sn.Data.GetAcreage(StartDate.Year);

                            xlRange = xlWorkSheet.Cells[rowOffset + 1, colOffset + 4] as Microsoft.Office.Interop.Excel.Range;
                            xlRange.Value2 = acreage;
                            xlRange.Font.Size = 18;

                            xlRange = xlWorkSheet.Cells[rowOffset + 2, colOffset + 2] as Microsoft.Office.Interop.Excel.Range;
                            xlRange.Value2 = "Schedule Subject to Change";
                            xlRange.Font.Size = 18;
                            xlRange.Font.Italic = true;

                            rowOffset += 4;

                            // monthOffset counts the months actually drawn for this node. Only
                            // months from StartDate's month to EndDate's month are drawn, and only
                            // the chosen one when month is above 0.
                            int monthOffset = -1;
                            for (int mon = 0; mon < 12; mon++)
                            {
                                if (mon < StartDate.Month - 1)
                                    continue;

                                if (mon > EndDate.Month - 1)
                                    continue;

                                if (month > 0 && mon != month - 1)
                                    continue;

                                monthOffset++;

                                DateTime monthDate = StartDate;
                                DateTime theMonth = new DateTime(monthDate.Year, mon + 1, 1);

                                // Months sit two to a band, each band 9 rows tall: even counts at
                                // column 4, odd ones at column 12. Example: the fourth month drawn
                                // (offset 3) starts 9 rows below rowOffset at column 12.
                                newOffset[0] = rowOffset + (monthOffset / 2) * 9;
                                newOffset[1] = ((monthOffset % 2) == 0) ? 4 : 12;

                                // Make some headers
                                xlRange = xlWorkSheet.Cells[newOffset[0], newOffset[1]] as Microsoft.Office.Interop.Excel.Range;
                                // Four or more M's format as the full month name.
                                xlRange.Value2 = theMonth.ToString("MMMMMMMMMMM");
                                xlRange.Font.Size = 16;

                                // The block's first and seventh columns on the header row form the
                                // range merged for the centred month title.
                                string n1 = IDS.Excel.GetLastColumnName(newOffset[1]) + newOffset[0].ToString();
                                string n2 = IDS.Excel.GetLastColumnName(newOffset[1] + 6) + newOffset[0].ToString();

                                string rangeName = n1 + ":" + n2;

                                xlRange = xlWorkSheet.Cells.get_Range(rangeName, misValue);
                                xlRange.HorizontalAlignment =
                                            Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                                xlRange.Merge(true);


                                // Weekdays run from Sunday, matching DayOfWeek, where Sunday is 0.
                                xlWorkSheet.Cells[newOffset[0] + 1, newOffset[1]] = "Sun";
                                xlWorkSheet.Cells[newOffset[0] + 1, newOffset[1] + 1] = "Mon";
                                xlWorkSheet.Cells[newOffset[0] + 1, newOffset[1] + 2] = "Tues";
                                xlWorkSheet.Cells[newOffset[0] + 1, newOffset[1] + 3] = "Wed";
                                xlWorkSheet.Cells[newOffset[0] + 1, newOffset[1] + 4] = "Thur";
                                xlWorkSheet.Cells[newOffset[0] + 1, newOffset[1] + 5] = "Fri";
                                xlWorkSheet.Cells[newOffset[0] + 1, newOffset[1] + 6] = "Sat";

                                for (int x = 0; x < 7; x++)
                                {
                                    xlRange = xlWorkSheet.Cells[newOffset[0] + 1, newOffset[1] + x] as Microsoft.Office.Interop.Excel.Range;
                                    xlRange.Font.Bold = true;
                                    xlRange.Font.Italic = true;
                                    xlRange.HorizontalAlignment =
                                                Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                                }

                                // The weekday of the 1st is the column the month's first day falls
                                // in.
                                int startDayOfWeek = (int)theMonth.DayOfWeek;

                                int lastDisplayedRow = 0;

                                DateTime firstOfMonth = new DateTime(theMonth.Year, theMonth.Month, 1);
                                DateTime firstOfNextMonth = firstOfMonth.AddMonths(1);

                                for (DateTime day = firstOfMonth; day < firstOfNextMonth; day = day.AddDays(1))
                                {
                                    // Days fill a 7-column grid offset by the first weekday.
                                    // Example: a month starting on Wednesday (3) puts day 1 at row
                                    // 0, column 3, and day 5 at (4 + 3) = 7, row 1, column 0.
                                    int dayRow = (day.Day - 1 + startDayOfWeek) / 7;
                                    int dayColumn = ((day.Day - 1 + startDayOfWeek) % 7);

                                    lastDisplayedRow = newOffset[0] + 2 + dayRow;

                                    int resultColumn = newOffset[1] + dayColumn;

                                    // The day's offset from StartDate is the grid column GetValue
                                    // expects. Days before StartDate or after EndDate get an empty
                                    // string from GetValue, so those cells show only the day
                                    // number.
                                    TimeSpan diff = day - StartDate;
                                    int gridColumn = diff.Days;

                                    xlRange = xlWorkSheet.Cells[lastDisplayedRow, resultColumn] as Microsoft.Office.Interop.Excel.Range;

                                    xlRange = xlWorkSheet.Cells[lastDisplayedRow, resultColumn] as Microsoft.Office.Interop.Excel.Range;
                                    // The day number is followed by a newline so any flow value
                                    // appended below it lands on its own line.
                                    xlRange.Value2 = day.Day + "\n";
                                    xlRange.HorizontalAlignment =
                                                Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                                    xlRange.VerticalAlignment =
                                                Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignTop;

                                    xlRange.Font.Bold = true;
                                    xlRange.Font.Size = 12;

                                    // Irrigating colours mean a green fill plus the flow, even
                                    // when it is zero. For other days, only positive values are
                                    // written. Values are rounded to the precision typed in
                                    // txtPrecision.
                                    Color bgColor = GetBGColor(rowNum, gridColumn);
                                    if (GetValue(rowNum, gridColumn) is float)
                                    {
                                        float val = (float)GetValue(rowNum, gridColumn);
                                        val = (float)Math.Round(val, Convert.ToInt16(txtPrecision.Text));
                                        if (bgColor == color_irrigating || bgColor == color_irrigating_stress ||
                                            bgColor == color_irrigating_trigger || bgColor == color_irrigating_trigger_stress)
                                        {
                                            xlRange.Interior.ColorIndex = 4;

                                            xlRange.Value2 = xlRange.Value2 + val.ToString() + " cfs";
                                        }
                                        else
                                        {
                                            if ((float)GetValue(rowNum, gridColumn) > 0)
                                                xlRange.Value2 = xlRange.Value2 + val.ToString() + " cfs";
                                        }
                                    }
                                }


                                // Make some lines
                                n1 = IDS.Excel.GetLastColumnName(newOffset[1]) + (newOffset[0] + 1).ToString();
                                n2 = IDS.Excel.GetLastColumnName(newOffset[1] + 6) + lastDisplayedRow.ToString();

                                rangeName = n1 + ":" + n2;

                                xlRange = xlWorkSheet.Cells.get_Range(rangeName, misValue);
                                xlRange.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlDiagonalUp].LineStyle =
                                                Microsoft.Office.Interop.Excel.XlLineStyle.xlLineStyleNone;
                                xlRange.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlDiagonalDown].LineStyle =
                                                          Microsoft.Office.Interop.Excel.XlLineStyle.xlLineStyleNone;

                                Microsoft.Office.Interop.Excel.XlBordersIndex[] outsideBorders = {Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeTop,
                                                                     Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom,
                                                                     Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeRight,
                                                                     Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeLeft
                                                                    };

                                Microsoft.Office.Interop.Excel.XlBordersIndex[] insideBorders = {Microsoft.Office.Interop.Excel.XlBordersIndex.xlInsideHorizontal,
                                                                      Microsoft.Office.Interop.Excel.XlBordersIndex.xlInsideVertical
                                                                     };

                                foreach (Microsoft.Office.Interop.Excel.XlBordersIndex borderIndex in outsideBorders)
                                {
                                    xlRange.Borders[borderIndex].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                                    xlRange.Borders[borderIndex].Weight = Microsoft.Office.Interop.Excel.XlBorderWeight.xlMedium;
                                }

                                foreach (Microsoft.Office.Interop.Excel.XlBordersIndex borderIndex in insideBorders)
                                {
                                    xlRange.Borders[borderIndex].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                                    xlRange.Borders[borderIndex].Weight = Microsoft.Office.Interop.Excel.XlBorderWeight.xlThin;
                                }
                            } // end month for loop

                            monthOffset++;

                            // The summary sits 8 columns right of the last month block drawn.
                            // Example: a block at column 4 puts labels at column 13 and values at
                            // column 14.
                            newOffset[1] += 8;
                            // Output summary for month:
                            xlRange = xlWorkSheet.Cells[newOffset[0] + 2, newOffset[1] + 1] as Microsoft.Office.Interop.Excel.Range;
                            xlRange.Value2 = "Total Acres";
                            xlRange.Font.Bold = true;

                            xlRange = xlWorkSheet.Cells[newOffset[0] + 3, newOffset[1] + 1] as Microsoft.Office.Interop.Excel.Range;
                            xlRange.Value2 = "Total Water AF";
                            xlRange.Font.Bold = true;

                            xlRange = xlWorkSheet.Cells[newOffset[0] + 4, newOffset[1] + 1] as Microsoft.Office.Interop.Excel.Range;
                            xlRange.Value2 = "Inches per Acre";
                            xlRange.Font.Bold = true;

                            xlRange = xlWorkSheet.Cells[newOffset[0] + 5, newOffset[1] + 1] as Microsoft.Office.Interop.Excel.Range;
                            xlRange.Value2 = "Avg ET Inches";
                            xlRange.Font.Bold = true;

                            xlRange = xlWorkSheet.Cells[newOffset[0] + 6, newOffset[1] + 1] as Microsoft.Office.Interop.Excel.Range;
                            xlRange.Value2 = "Avg CIR Inches";
                            xlRange.Font.Bold = true;

                            if (sn != null)
                            {
                                xlRange = xlWorkSheet.Cells[newOffset[0] + 2, newOffset[1] + 2] as Microsoft.Office.Interop.Excel.Range;
                                xlRange.Value2 = acreage;

                                // Total water is the year's diversion demand statistic over an
                                // empty date list. Inches per acre converts acre-feet per acre to
                                // inches. Example: 300 AF on 100 acres gives 3 × 12 = 36.
                                float totalWater = sn.Data.GetStat(StreamData.StreamStatistics.DiversionDemand, StartDate.Year,
                                                                                                new List<DateTime>());
                                xlRange = xlWorkSheet.Cells[newOffset[0] + 3, newOffset[1] + 2] as Microsoft.Office.Interop.Excel.Range;
                                xlRange.Value2 = totalWater;

                                xlRange = xlWorkSheet.Cells[newOffset[0] + 4, newOffset[1] + 2] as Microsoft.Office.Interop.Excel.Range;
                                xlRange.Value2 = (totalWater / acreage) * 12;

                                // The ET figure includes precipitation; the CIR figure passes
                                // false for it.
                                float avgET = GetAverageET(sn, true);
                                xlRange = xlWorkSheet.Cells[newOffset[0] + 5, newOffset[1] + 2] as Microsoft.Office.Interop.Excel.Range;
                                xlRange.Value2 = avgET;

                                float avgCIR = GetAverageET(sn, false);
                                xlRange = xlWorkSheet.Cells[newOffset[0] + 6, newOffset[1] + 2] as Microsoft.Office.Interop.Excel.Range;
                                xlRange.Value2 = avgCIR;
                            }

                            // The next node's block starts 10 rows below the top of the last month
                            // band.
                            rowOffset = newOffset[0] + 10;
                        }

                    }
                }


                // When more than three sheets exist, the sheets named Sheet1, Sheet2 and Sheet3
                // are removed, leaving the group sheets.
                if (xlWorkBook.Sheets.Count > 3)
                {
                    Microsoft.Office.Interop.Excel.Worksheet xlWorkSheet =
                        (Microsoft.Office.Interop.Excel.Worksheet)xlWorkBook.Sheets["Sheet1"];
                    xlWorkSheet.Delete();
                    xlWorkSheet =
                        (Microsoft.Office.Interop.Excel.Worksheet)xlWorkBook.Sheets["Sheet2"];
                    xlWorkSheet.Delete();
                    xlWorkSheet =
                        (Microsoft.Office.Interop.Excel.Worksheet)xlWorkBook.Sheets["Sheet3"];
                    xlWorkSheet.Delete();
                }
            }
            else
                MessageBox.Show("Calendar mode is only valid for non-STAT views.");
        }

        /// <summary>
        /// Calculates the average ET for a given node over the run period.
        /// 
        /// If addPrecip is true, then precip is considered in the calculation.
        /// </summary>
        /// <param name="sn">Node that you want ET info for</param>
        /// <param name="addPrecip">Account for precipitation</param>
        /// <returns></returns>
        public float GetAverageET(StreamNode sn, bool addPrecip)
        {
            float avgEt = 0;

            int year = StartDate.Year;
            foreach (DemandData dd in sn.Data.DemandDataList)
            {
                // Each demand entry contributes its total CIR series in inches, with precipitation
                // as the caller chose.
                TimeData td = dd.GetTotalCIR(proj.cropData, DemandData.Units.Inches, -1, addPrecip);

                // Every calendar month from StartDate's month to EndDate's month is added in, for
                // every demand entry. The result is that total, not divided. Example: two entries
                // over March to October add 16 monthly values.
                for (int m = StartDate.Month; m <= EndDate.Month; m++)
                {
                    avgEt += td.GetValueDate(TimeData.YearTypeEnum.CALENDAR, year, m);
                }
            }

            return avgEt;
        }

        public void Export()
        {
            // Nothing is exported from an empty grid.
            if (grdRun.RowsCount < 1)
                return;

            object misValue = System.Reflection.Missing.Value;
            Microsoft.Office.Interop.Excel.Application xlApp = new Microsoft.Office.Interop.Excel.ApplicationClass();

            xlApp.Visible = true;

            Microsoft.Office.Interop.Excel.Workbook xlWorkBook = xlApp.Workbooks.Add(misValue);
            Microsoft.Office.Interop.Excel.Worksheet xlWorkSheet = xlWorkBook.Worksheets.Add(misValue, misValue, misValue, misValue) as Microsoft.Office.Interop.Excel.Worksheet;

            Microsoft.Office.Interop.Excel.Range range;
            // headers
            for (int i = 0; i <= ColumnCount; i++)
            {
                range = xlWorkSheet.Cells[1, i + 1] as Microsoft.Office.Interop.Excel.Range;
                range.Value2 = grdRun[0, i].Value;
                range.Interior.ColorIndex = 15;
            }

            // Grid cell (row, column) is written to sheet cell (row + 1, column + 1). Each data
            // cell takes the grid cell's background colour, converted to OLE form.
            for (int row = 1; row <= RowCount; row++)
            {
                range = xlWorkSheet.Cells[row + 1, 1] as Microsoft.Office.Interop.Excel.Range;
                range.Value2 = grdRun[row, 0].Value;

                for (int i = 1; i <= ColumnCount; i++)
                {
                    range = xlWorkSheet.Cells[row + 1, i + 1] as Microsoft.Office.Interop.Excel.Range;
                    range.Value2 = grdRun[row, i].Value;

                    Color bgColor = grdRun[row, i].View.BackColor;

                    range.Interior.Color = System.Drawing.ColorTranslator.ToOle(bgColor);
                }
            }
        }

        /// <summary>
        /// The chooser's slider value is a day offset from StartDate; tbOutput_ValueChanged, attached
        /// once in the constructor, turns it into proj.OutputDay.
        /// </summary>
        private void bOutputByDay_Click(object sender, EventArgs e)
        {
            outputDayChooser.Configure(StartDate, EndDate);
            outputDayChooser.Show();
            outputDayChooser.Focus();
        }

        private void tbOutput_ValueChanged(object sender, EventArgs e)
        {
            // Example: a StartDate of March 1 and a slider value of 10 set the output day to March
            // 11.
            proj.OutputDay = StartDate.AddDays(outputDayChooser.tbOutput.Value);
        }

        private void cmbSystem_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 ("Show All") clears the filter (-1). Index 1 selects the main system (0).
            // Later indexes map to systemIDs[index - 1], the inverse of UpdateSystemUI.
            if (cmbSystem.SelectedIndex <= 0)
                currentSystemID = -1;
            else if (cmbSystem.SelectedIndex == 1)
                currentSystemID = 0;
            else
                currentSystemID = systemIDs[cmbSystem.SelectedIndex - 1];

            // The filter keeps streams whose own ID or top-of-system ID equals the chosen system,
            // in StreamNodes order. An empty list, for Show All or a system with no match, makes
            // row lookups use proj.StreamNodes directly.
            displayedStreamIDs.Clear();
            if (currentSystemID >= 0)
            {
                foreach (StreamNode sn in SWAP_Project.self.StreamNodes)
                {
                    if (sn.Data.ID == currentSystemID || sn.Data.TopOfSystemID == currentSystemID)
                        displayedStreamIDs.Add(sn.Data.ID);
                }
            }

            grdRun.BuildGrid();
        }

        /// <summary>
        /// Grid data callback. irow is the zero-based data row and icol the day offset from
        /// StartDate, or the statistic index in Seasonal Totals. It returns a float in the selected
        /// units, "---" for missing data, or an empty string for days outside the run.
        /// </summary>
        public object GetValue(int irow, int icol)
        {
            DateTime d = StartDate.AddDays(icol);

            // Days outside the run are blank in day views. Current Conditions and Seasonal Totals
            // read on regardless.
            if (d < StartDate || d > EndDate)
            {
                if (cmbViewMode.SelectedIndex > (int)RunDataEnum.CURRENTCOND && cmbViewMode.SelectedIndex < (int)RunDataEnum.STATS)
                    return "";
            }

            // f starts as the no-data marker, so any case that breaks early shows "---".
            float f = YearlyData.NoData;
            // Flow rows come in order: stringCount rows for each inflow node, then for each tail
            // inflow node, then one row per return-flow node without outflow, then streams.
            // Example: Operational with 2 inflows, 1 tail and 1 return flow uses rows 0–5, 6–8, 9,
            // then streams from row 10.
            if (cmbViewMode.SelectedIndex == (int)RunDataEnum.FLOW || cmbViewMode.SelectedIndex == (int)RunDataEnum.FLOW_RUNNING_TOTAL)
            {
                int stringCount = proj.runMode == SWAP_Project.RunMode.Operational ? InFlowTypeString.GetLength(0) : 1;

                int availableListCount = proj.InflowNodes.Count + proj.TailInflowNodes.Count;
                int rfNoSystemFlow = proj.ReturnFlowNodesNoOutflow.Count;

                // A system filter hides every inflow and return-flow row, so row 0 is the first
                // filtered stream.
                if (currentSystemID >= 0)
                {
                    availableListCount = 0;
                    rfNoSystemFlow = 0;
                }

                if (irow < availableListCount * stringCount)
                {
                    InflowData inflowData;
                    NodeContainer.Node currNode;

                    // Get inflow data
                    if (irow < proj.InflowNodes.Count * stringCount)
                    {
                        // Integer division picks the node that owns this block of stringCount
                        // rows.
                        currNode = proj.InflowNodes[irow / stringCount];
                        inflowData = currNode.NodeData as InflowData;
                    }
                    else
                    {
                        currNode = proj.TailInflowNodes[(irow - ((proj.InflowNodes.Count) * stringCount)) / stringCount];
                        inflowData = (currNode.NodeData as TailNodeData).returnFlowData;
                    }

                    // Get return flow data
                    FlowTypeEnum rowFlowType = (FlowTypeEnum)(proj.runMode == SWAP_Project.RunMode.Operational ? (irow % stringCount) : 1);

                    // In Planning mode, rows at or past proj.InflowCnt show the node's inflow
                    // instead of its outflow.
                    if (irow >= (proj.InflowCnt * stringCount) && proj.runMode == SWAP_Project.RunMode.Planning)
                        rowFlowType = FlowTypeEnum.Flow_Available;

                    switch (rowFlowType)
                    {
                        case FlowTypeEnum.Flow_Available:
                            {
                                f = inflowData.GetInflow(d);
                                break;
                            }
                        case FlowTypeEnum.Flow_Demand:
                            {
                                f = inflowData.GetOutflow(d);
                                break;
                            }
                        // Excess is inflow minus outflow when inflow is positive. Otherwise the
                        // raw outflow is shown.
                        case FlowTypeEnum.Flow_Excess:
                            {
                                float outflow = inflowData.GetOutflow(d);
                                float inflow = inflowData.GetInflow(d);
                                if (inflow > 0)
                                    outflow = inflow - outflow;

                                f = outflow;
                                break;
                            }
                    }
                }
                else if (irow < (availableListCount * stringCount) + rfNoSystemFlow)
                {
                    // Rows after the inflow blocks index return-flow nodes without outflow
                    // directly.
                    int realRow = irow - availableListCount * stringCount;

                    ReturnFlowNode node = proj.ReturnFlowNodesNoOutflow[realRow];

                    InflowData inflowData = node.NodeData as InflowData;

                    f = inflowData.GetInflow(d);
                }
                else
                {
                    // Stream rows start after all inflow and return-flow rows, or at 0 under a
                    // filter, and go through the filtered ID list when one exists.
                    int rfOffset = ((availableListCount) * stringCount) + rfNoSystemFlow;

                    StreamNode sn = proj.StreamNodes[irow - rfOffset];
                    if (displayedStreamIDs.Count > 0)
                    {
                        sn = proj.container.GetNodeFromID(displayedStreamIDs[irow - rfOffset]) as StreamNode;
                    }

                    f = sn.Data[StreamData.StreamDataEnum.ComputedInflow, d];
                }
            }
            else
            {
                // Bottom-flow rows count bottom nodes, not streams, and use no stream.
                bool bottom = cmbViewMode.SelectedIndex == (int)RunDataEnum.FLOW_AT_BOTTOM;
                // With a system filter RowCount gives this view no rows, so the filtered lookup
                // below never replaces the null for bottom rows.
                StreamNode sn = bottom ? null : proj.StreamNodes[irow];
                if (displayedStreamIDs.Count > 0)
                {
                    sn = proj.container.GetNodeFromID(displayedStreamIDs[irow]) as StreamNode;
                }

                // Streams with no RAM capacity on the day show "---" in most views below. Tail
                // nodes are kept in the flow, requirement and rank views.
                float maxRam = bottom ? 0 : sn.Data.GetRAM_Capacity(d);

                switch ((RunDataEnum)cmbViewMode.SelectedIndex)
                {
                    case RunDataEnum.APPEFF:
                        {
                            if (maxRam <= 0f)
                                break;

                            f = sn.Data[StreamData.StreamDataEnum.AppLossFlow, d];
                        }
                        break;
                    case RunDataEnum.CONLOSS:
                        {
                            // Conveyance loss is the sum over links to every downstream stream
                            // node. The first loss replaces f while f is negative; later ones are
                            // added.
                            foreach (int downstreamId in sn.Data.downstreamNodes)
                            {
                                StreamNode downStream = proj.container.GetNodeFromID(downstreamId) as StreamNode;
                                if (downStream != null)
                                {
                                    StreamLinkData sld = proj.lm.GetLink(sn, downStream) as StreamLinkData;

                                    float conLoss = sld.GetParam(StreamLinkData.StreamLinkOutputDataEnum.ConLoss, d);

                                    if (f < 0)
                                        f = conLoss;
                                    else
                                        f += conLoss;
                                }
                            }
                        }
                        break;
                    case RunDataEnum.CURRENTCOND:
                        {
                            f = sn.Data.GetParamInput(StreamData.StreamInputDataEnum.CurrentCond, d);
                        }
                        break;
                    case RunDataEnum.DONE_WITH_ROT:
                        {
                            f = sn.Data[StreamData.StreamDataEnum.DoneWithRotation, d];
                        }
                        break;
                    case RunDataEnum.FLOW_AT_BOTTOM:
                        {
                            // Bottom rows start from zero, so a bottom node with no matching
                            // inflow shows 0, not "---".
                            f = 0;
                            int stringLength = BottomFlowTypeString.GetLength(0);
                            // Three rows per bottom node: the remainder picks the row type and the
                            // quotient the bottom node. Example: row 7 is node 2's
                            // Return_Flow_Total.
                            BottomFlowTypeEnum flowType = (BottomFlowTypeEnum)(irow % stringLength);
                            int botIDoffset = irow / stringLength;


                            foreach (NodeContainer.Node n in proj.InflowNodes)
                            {
                                InflowNode inN = n as InflowNode;
                                ReturnFlowNode rfN = n as ReturnFlowNode;

                                // Only inflows whose excess flow goes to this bottom node count.
                                if (inN.Data.ExcessFlowNode != proj.BottomNodes[botIDoffset])
                                    continue;

                                switch (flowType)
                                {
                                    case BottomFlowTypeEnum.In_Channel_Total:
                                        {
                                            if (rfN != null)
                                                break;

                                            float outflow = Math.Max(inN.Data[InflowData.InflowDataEnum.Outflow, d], 0); // We don't care about outflputs!
                                            float flowPastGage = Math.Max(inN.Data[InflowData.InflowDataEnum.Gage, d], 0);

                                            // The in-channel total counts only in Operations mode
                                            // (combo index 0), on non-return-flow nodes. Example:
                                            // gage 50, outflow 20 and ConLoss 0.1 add 3.
                                            if (cmbMode.SelectedIndex != 0)
                                                break;

                                            float flowPastGagePerTail = flowPastGage - outflow;

                                            f += (flowPastGagePerTail * inN.Data.ConLoss);
                                            break;
                                        }
                                    case BottomFlowTypeEnum.Return_Flow_Total:
                                        {
                                            if (rfN == null)
                                                break;

                                            // Return flow counts only on days with a positive
                                            // gage, scaled by the node's ConLoss.
                                            float gage = inN.Data[InflowData.InflowDataEnum.Gage, d];
                                            if (gage > 0)
                                                f += gage * inN.Data.ConLoss;
                                            break;
                                        }
                                    case BottomFlowTypeEnum.Net:
                                        {
                                            if (rfN == null)
                                                break;

                                            // Net uses unclamped gage minus outflow on return-flow
                                            // nodes, again only with a positive gage.
                                            float outflow = inN.Data[InflowData.InflowDataEnum.Outflow, d];
                                            float gage = inN.Data[InflowData.InflowDataEnum.Gage, d];
                                            if (gage > 0)
                                                f += (gage - outflow) * inN.Data.ConLoss;
                                            break;
                                        }
                                }
                            }

                            // The Net row is the third row of its bottom node, so irow - 2 is that
                            // node's In_Channel_Total row. Net adds it to the return-flow part
                            // summed above; that row comes already converted, so only this part
                            // is converted here.
                            if (flowType == BottomFlowTypeEnum.Net)
                                return ApplyUnitsConversion(f) + (float)GetValue(irow - 2, icol);
                        }
                        break;
                    case RunDataEnum.FLOW_TO_IRR:
                        {
                            // Irrigation flow is shown for streams with RAM capacity and for tail
                            // nodes.
                            if (maxRam <= 0f)
                                if (!(sn is TailNode))
                                    break;

                            f = sn.Data[StreamData.StreamDataEnum.FlowToIrrigation, d];
                        }
                        break;
                    case RunDataEnum.GW_FLOW_TO_IRR:
                        {
                            if (maxRam <= 0f)
                                if (!(sn is TailNode))
                                    break;

                            f = sn.Data[StreamData.StreamDataEnum.FlowToIrrigationGW, d];
                        }
                        break;
                    case RunDataEnum.IRR_CAP:
                        {
                            if (maxRam <= 0f)
                                break;

                            f = sn.Data[StreamData.StreamDataEnum.IrrCapPerc, d];
                        }
                        break;
                    case RunDataEnum.NDAYS:
                        {
                            if (maxRam <= 0f)
                                break;

                            f = sn.Data.GetDaysToNegativeRAM(d);
                        }
                        break;
                    case RunDataEnum.NIR:
                        {
                            // Streams with RAM capacity show their ET series value for the day.
                            // Tail nodes without capacity show their requested inflow. Any other
                            // stream shows "---".
                            if (maxRam > 0)
                            {
                                if (sn.Data.ETData == null)
                                    break;

                                f = sn.Data.ETData[d];
                            }
                            else
                            {
                                if (!(sn is TailNode))
                                    break;

                                TailNode tn = (sn as TailNode);

                                f = tn.TNData.GetRequestedInflow(d);
                            }
                        }
                        break;
                    case RunDataEnum.ON:
                        {
                            // A stream counts as on when its gage or its flow to irrigation is
                            // positive. The view's unit is On/Off, so no conversion applies.
                            int val = 0;
                            if (sn.Data.GetParam(StreamData.StreamDataEnum.Gage, d) > 0 ||
                                sn.Data.GetParam(StreamData.StreamDataEnum.FlowToIrrigation, d) > 0)
                                val = 1;

                            f = val;
                        }
                        break;
                    case RunDataEnum.RAM:
                        {
                            if (maxRam <= 0f)
                                break;

                            f = sn.Data.GetParam(StreamData.StreamDataEnum.RAM, d);
                        }
                        break;
                    case RunDataEnum.RAM_FRAC:
                        {
                            if (maxRam <= 0f)
                                break;

                            // Percent of capacity. Example: 30 AF of RAM against 120 AF of
                            // capacity shows 25.
                            f = sn.Data.GetParam(StreamData.StreamDataEnum.RAM, d) / sn.Data.GetRAM_Capacity(d) * 100.0f;
                        }
                        break;
                    case RunDataEnum.RANK:
                        {
                            // Rank is shown for streams with RAM capacity and for tail nodes.
                            if (!((maxRam > 0) || sn is TailNode))
                                break;

                            f = sn.Data.GetParam(StreamData.StreamDataEnum.Rank, d);
                        }
                        break;
                    case RunDataEnum.TAM:
                        {
                            if (maxRam <= 0f)
                                break;

                            f = sn.Data.GetParam(StreamData.StreamDataEnum.TAM, d);
                        }
                        break;
                    case RunDataEnum.STATS:
                        {
                            // The irrigation dates of the stream's system are passed to the
                            // statistic. A top-of-system ID not in systemIDs falls back to set 0,
                            // the main system. The column index is cast straight to the statistic.
                            int idx = systemIDs.IndexOf(sn.Data.TopOfSystemID);
                            if (idx < 0)
                                idx = 0;

                            f = sn.Data.GetStat((SWAP_NG.Data.StreamData.StreamStatistics)icol, StartDate.Year, irrDate[idx]);

                            if (f < 0)
                                f = YearlyData.NoData;
                        }
                        break;
                }
            }

            // The no-data marker is shown as "---". Every other value goes through the unit
            // conversion.
            if (f == YearlyData.NoData)
                return "---";

            f = ApplyUnitsConversion(f);

            return f;
        }

        /// <summary>
        /// -1 shows every row, 0 the main system, any other value the system whose top stream has
        /// that ID.
        /// </summary>
        private int currentSystemID = -1;
        /// <summary>
        /// IDs of the streams kept by the system filter. When non-empty, stream row i maps to entry
        /// i instead of proj.StreamNodes[i].
        /// </summary>
        private List<int> displayedStreamIDs = new List<int>();

        /// <summary>
        /// Only Current Conditions is editable. The node is found by the text in grid column 0, at
        /// grid row irow + 1 because row 0 is the header, less any system prefix.
        /// </summary>
        public bool SetValue(int irow, int icol, object val)
        {
            if (cmbViewMode.SelectedIndex == (int)RunDataEnum.CURRENTCOND)
            {
                DateTime d = StartDate;
                d = d.AddDays(icol);

                StreamNode sn = GetNodeFromRow(irow) as StreamNode;

                // The grid's columns are float (GetDataType), so val is unboxed as float. The edit
                // is stored as input data for that day.
                sn.Data.SetParamInput(StreamData.StreamInputDataEnum.CurrentCond, (float)val, d);
            }
            return true;
        }

        public int RowCount
        {
            get
            {
                // Without results only Current Conditions has rows, since it shows inputs, not run
                // output.
                if (irrDate == null && cmbViewMode.SelectedIndex != (int)RunDataEnum.CURRENTCOND)
                    return 0;

                // Stream rows: every stream, or only the filtered ones.
                int baseCount = proj.StreamNodes.Count;
                if (displayedStreamIDs.Count > 0)
                {
                    baseCount = displayedStreamIDs.Count;
                }

                if (proj.StreamNodes != null)
                {
                    // Unfiltered flow views add inflow rows: three per inflow or tail node in
                    // Operational, one in Planning, plus one per return-flow node without outflow.
                    // Example: 2 inflows, 1 tail, 1 return flow and 10 streams give 10 + 9 + 1 =
                    // 20 in Operational.
                    if (cmbViewMode.SelectedIndex == (int)RunDataEnum.FLOW || cmbViewMode.SelectedIndex == (int)RunDataEnum.FLOW_RUNNING_TOTAL)
                    {
                        if (currentSystemID < 0)
                        {
                            if (proj.runMode == SWAP_Project.RunMode.Operational)
                                baseCount += ((proj.InflowNodes.Count + proj.TailInflowNodes.Count) * InFlowTypeString.GetLength(0)) + proj.ReturnFlowNodesNoOutflow.Count;
                            else
                                baseCount += proj.InflowNodes.Count + proj.TailInflowNodes.Count + proj.ReturnFlowNodesNoOutflow.Count;
                        }
                    }
                    else if (cmbViewMode.SelectedIndex == (int)RunDataEnum.FLOW_AT_BOTTOM)
                    {
                        // The bottom view replaces the stream rows with three rows per bottom
                        // node, and has none under a system filter.
                        if (currentSystemID < 0)
                            baseCount = proj.BottomNodes.Count * BottomFlowTypeString.Length;
                        else
                            baseCount = 0;
                    }
                }

                return baseCount;
            }
        }

        public int ColumnCount
        {
            get
            {
                // Seasonal Totals has one column per statistic.
                if (cmbViewMode.SelectedIndex == (int)RunDataEnum.STATS)
                    return Enum.GetValues(typeof(StreamData.StreamStatistics)).GetLength(0);
                
                if (string.IsNullOrEmpty(cmbYear.Text))
                    return 0;

                try
                {
                    // Both dates count. Example: 3/1 to 10/31 gives 244 + 1 = 245 columns.
                    // Unparsable date text gives 0 columns instead of an exception.
                    TimeSpan ts = EndDate - StartDate;

                    return ts.Days + 1;
                }
                catch (FormatException)
                {
                    return 0;
                }
                catch (ArgumentOutOfRangeException)
                {
                    return 0;
                }
            }
        }

        public Type GetDataType(int c)
        {
            // Every column is float, whatever the view.
            return typeof(float);
        }

        public object GetMinValue(int c)
        {
            // The type is never string, so the minimum is always 0.
            return GetDataType(c) != typeof(string) ? (object)0 : (object)null;
        }

        public object GetMaxValue(int c)
        {
            return null;
        }

        public void Add()
        {
            // Rows come only from the project, so the grid may not add one.
            throw new Exception("Illegal method call.");
        }

        public string GetColumnName(int c)
        {
            // Statistic columns are named by description. Day columns show the date as month/day,
            // or "---" when no year is chosen.
            if (cmbViewMode.SelectedIndex == (int)RunDataEnum.STATS)
                return EnumUtils.GetDescription((StreamData.StreamStatistics)c);
            else
            {
                if (!string.IsNullOrEmpty(cmbYear.Text))
                {
                    DateTime d = StartDate.AddDays(c);

                    return d.ToString("M/d");
                }
                else
                    return "---";
            }
        }

        public NodeContainer.Node GetNodeFromRow(int irow)
        {
            NodeContainer.Node currNode = null;

            // Grid row irow + 1 is read, since row 0 is the header.
            string s = (string)grdRun[irow + 1, 0].Value;

            {
                int idx = s.IndexOf(':');
                if (idx >= 0)
                {
                    // The part after the first ": " is kept. Example: "Main: Canal A" becomes
                    // "Canal A".
                    s = s.Substring(idx + 2, s.Length - idx - 2);
                }
            }

            currNode = SWAP_Project.self.GetNodeFromName(s, typeof(StreamNode));

            return currNode;
        }

        /// <summary>
        /// Builds the same prefix-plus-name text GetRowName gives stream rows, then scans every row
        /// of the current view. Returns -1 when no row matches, including views without stream rows
        /// for that node.
        /// </summary>
        public int GetRowFromNode(StreamNode sn)
        {
            string rowName = GetSystemName(sn) + sn.Data.name;

            for (int r = 0; r < RowCount; r++)
            {
                string testRowName = (string)GetRowName(r);

                if (testRowName == rowName)
                    return r;
            }

            return -1;
        }

        /// <summary>
        /// Row labels follow the same layout as GetValue and RowCount for each view, run mode and
        /// filter; a change to one must be made in all of them.
        /// </summary>
        public object GetRowName(int r)
        {
            if (proj.StreamNodes != null)
            {
                // Get header:
                if (currentSystemID < 0)
                {
                    if (cmbViewMode.SelectedIndex == (int)RunDataEnum.FLOW || cmbViewMode.SelectedIndex == (int)RunDataEnum.FLOW_RUNNING_TOTAL)
                    {
                        int stringCount = InFlowTypeString.GetLength(0);
                        if (proj.runMode == SWAP_Project.RunMode.Planning)
                            stringCount = 1;

                        int rfCount = proj.ReturnFlowNodesNoOutflow.Count;

                        if (r < proj.InflowNodes.Count * stringCount)
                        {
                            // Inflow nodes that are return-flow nodes get return-flow labels.
                            // Example in Operational: the third row of a plain inflow node reads
                            // "In Channel Excess Flow in" plus its name.
                            ReturnFlowNode rfNode = proj.InflowNodes[r / stringCount] as ReturnFlowNode;

                            int offset = r % stringCount;

                            if (rfNode == null)
                            {
                                if (proj.runMode == SWAP_Project.RunMode.Operational)
                                    return InFlowTypeString[offset] + " in " + proj.InflowNodes[r / stringCount].NodeData.name;
                                else
                                    return "Required Inflow in " + proj.InflowNodes[r / stringCount].NodeData.name;
                            }
                            else
                            {
                                if (proj.runMode == SWAP_Project.RunMode.Operational)
                                    return ReturnFlowTypeString[offset] + " in " + proj.InflowNodes[r / stringCount].NodeData.name;
                                else
                                    return "Return Flow in " + proj.InflowNodes[r / stringCount].NodeData.name;
                            }
                        }
                        else if (r < (proj.InflowNodes.Count + proj.TailInflowNodes.Count) * stringCount)
                        {
                            // Tail inflow rows come after the inflow blocks and use the
                            // return-flow labels.
                            TailNode tn = proj.TailInflowNodes[(r - proj.InflowNodes.Count * stringCount) / stringCount];
                            int offset = r % stringCount;
                            if (proj.runMode == SWAP_Project.RunMode.Operational)
                                return ReturnFlowTypeString[offset] + " in " + tn.NodeData.name;
                            else
                                return "Return Flow in " + tn.NodeData.name;
                        }
                        else if (r < (proj.InflowNodes.Count + proj.TailInflowNodes.Count) * stringCount + rfCount)
                        {
                            // It's a Return Flow...
                            int realRow = r - (proj.InflowNodes.Count + proj.TailInflowNodes.Count) * stringCount;
                            ReturnFlowNode rfNode = proj.ReturnFlowNodesNoOutflow[realRow];
                            return "Return Flow in " + rfNode.NodeData.name;
                        }
                        else
                        {
                            // Stream rows in the flow views carry the system prefix from
                            // GetSystemName.
                            int rfOffset = (proj.InflowNodes.Count + proj.TailInflowNodes.Count) * stringCount + rfCount;

                            StreamNode sn = proj.StreamNodes[r - rfOffset];
                            if (displayedStreamIDs.Count > 0)
                            {
                                sn = proj.container.GetNodeFromID(displayedStreamIDs[r - rfOffset]) as StreamNode;
                            }

                            string systemHeader = GetSystemName(sn);

                            return systemHeader + sn.NodeData.name;
                        }
                    }
                }

                if (currentSystemID < 0)
                {
                    // Unfiltered bottom rows are labelled by type and bottom node. Example: row 4
                    // reads "Return Flow in" plus the second bottom node's name.
                    if (cmbViewMode.SelectedIndex == (int)RunDataEnum.FLOW_AT_BOTTOM)
                    {
                        int stringCount = BottomFlowTypeString.GetLength(0);

                        int offset = r % stringCount;
                        int realRow = r / stringCount;

                        return BottomFlowTypeString[offset] + " in " + SWAP_Project.self.BottomNodes[realRow].NodeData.name;
                    }
                }

                // All other views, and every filtered view, label row r as stream r of the full or
                // filtered list.
                StreamNode sn2 = proj.StreamNodes[r];
                if (displayedStreamIDs.Count > 0)
                {
                    sn2 = proj.container.GetNodeFromID(displayedStreamIDs[r]) as StreamNode;
                }

                string systemHeader2 = GetSystemName(sn2);

                return systemHeader2 + sn2.NodeData.name;
            }
            return "";
        }

        /// <summary>
        /// Returns a "System: " prefix only when the run found more than one system.
        /// </summary>
        private string GetSystemName(StreamNode streamNode)
        {
            string systemHeader = "";
            if (systemIDs != null && systemIDs.Count > 1)
            {
                int systemId = streamNode.Data.TopOfSystemID;

                // A stream that tops its own system is labelled with its own name, not its
                // parent's.
                if (systemIDs.IndexOf(streamNode.Data.ID) >= 0)
                    systemId = streamNode.Data.ID;

                // A system ID of 0, or one not in systemIDs, is labelled "Main".
                if (systemId > 0 && systemIDs.IndexOf(systemId) >= 0)
                {
                    StreamNode topOfSystem = proj.container.GetNodeFromID(systemId) as StreamNode;
                    systemHeader = topOfSystem.NodeData.name;
                }
                else
                    systemHeader = "Main";

                systemHeader += ": ";
            }

            return systemHeader;
        }

        public string GetHeaderRowName()
        {
            // Header text for column 0: flow views mix inflow and canal rows, the others list
            // canals only.
            if (cmbViewMode.SelectedIndex == (int)RunDataEnum.FLOW || cmbViewMode.SelectedIndex == (int)RunDataEnum.FLOW_RUNNING_TOTAL)
                return "Inflow / Canal";
            return "Canal";
        }

        public object[] GetDataChoices(int c)
        {
            // No column offers a list of choices.
            return null;
        }

        public bool DeleteRow(int r)
        {
            // Rows cannot be deleted from this grid.
            return false;
        }

        /// <summary>
        /// c is a day offset from StartDate; resultsList holds one result per day of the year.
        /// Red marks a day whose run result is not OK, or a day on which the node's
        /// IrrigationOverride flag is set; the flag is stored as a float, hence the 0.5 test.
        /// </summary>
        public Color GetFGColor(int r, int c)
        {
            // The day-of-year index is zero-based: January 1 is 0, matching the per-day entries of
            // resultsList.
            int day = StartDate.AddDays(c).DayOfYear - 1;
            if (day < resultsList.Count)
            {
                if (resultsList[day] != SWAP_Project.RunReturnCode.OK)
                    return Color.Red;

                // The node is found from the row's displayed text, so only stream rows can turn
                // red for an override.
                NodeContainer.Node currNode = GetNodeFromRow(r);
                StreamNode currStreamNode = currNode as StreamNode;
                if (currStreamNode != null)
                {
                    DateTime d = StartDate.AddDays(c);

                    if (currStreamNode.Data.GetParam(StreamData.StreamDataEnum.IrrigationOverride, d) > 0.5)
                        return Color.Red;
                }
            }

            return Color.Black;
        }

		public bool ChangesFGColor
		{
			// Foreground colours change only once a run has produced results.
			get { return resultsList != null; }
		}

        public bool ChangesBGColor
        {
            get { return true; }
        }

        public Color GetBGColor(int r, int c)
        {
            Color bg = Color.WhiteSmoke;
            // Until a run exists every cell keeps the neutral background.
            if (needRun)
            {
                return bg;
            }

            if (string.IsNullOrEmpty(cmbYear.Text))
                return bg;

            // The Flow At Bottom view is never coloured, since its rows are bottom nodes, not
            // streams.
            if (cmbViewMode.SelectedIndex == (int)RunDataEnum.FLOW_AT_BOTTOM)
                return bg;

            DateTime d = StartDate.AddDays(c);

            int availableListCount = proj.InflowNodes.Count + proj.TailInflowNodes.Count;
            int rfNoSystemFlow = proj.ReturnFlowNodesNoOutflow.Count;

            if (currentSystemID >= 0)
            {
                availableListCount = 0;
                rfNoSystemFlow = 0;
            }

            int rowOffset = r;
            // In flow views, inflow and return-flow rows map to -1 and stay uncoloured. Stream
            // rows are shifted back to a stream index. Example: with 10 inflow rows, row 12 is
            // stream 2.
            if (cmbViewMode.SelectedIndex == (int)RunDataEnum.FLOW || cmbViewMode.SelectedIndex == (int)RunDataEnum.FLOW_RUNNING_TOTAL)
            {
                int stringCount = InFlowTypeString.GetLength(0);
                if (proj.runMode == SWAP_Project.RunMode.Planning)
                    stringCount = 1;

                if (r >= availableListCount * stringCount + rfNoSystemFlow)
                {
                    int rfOffset = availableListCount * stringCount + rfNoSystemFlow;
                    rowOffset = r - rfOffset;
                }
                else
                    rowOffset = -1;
            }

            if (rowOffset >= 0)
            {
                StreamNode currStreamNode = proj.StreamNodes[rowOffset];

                if (displayedStreamIDs.Count > 0)
                {
                    currStreamNode = proj.container.GetNodeFromID(displayedStreamIDs[rowOffset]) as StreamNode;
                }

                bool triggersIrrigation = currStreamNode.Data.TriggersIrrigation(d);
                bool irrigating = currStreamNode.Data.GetParam(StreamData.StreamDataEnum.FlowToIrrigation, d) > 0;

                // A negative scheduled RAM marks stress and selects the stress colours. The order
                // of checks gives the combined irrigating-and-trigger colour priority over either
                // alone.
                float ramSched = currStreamNode.Data.GetRAM_Scheduled(d);
                bool positiveSched = ramSched >= 0;
                // Not stressed: YellowGreen for irrigating and triggered, LightGreen for
                // irrigating, Yellow for triggered, otherwise the neutral colour.
                if (positiveSched)
                {
                    if (triggersIrrigation)
                    {
                        if (irrigating)
                        {
                            return color_irrigating_trigger;
                        }
                    }

                    if (irrigating)
                    {
                        return color_irrigating;
                    }
                    else if (triggersIrrigation)
                    {
                        return color_trigger;
                    }
                }
                else
                {
                    // Stressed: Wheat for irrigating and triggered, Violet for irrigating,
                    // LightSalmon for triggered, Red for neither.
                    if (triggersIrrigation)
                    {
                        if (irrigating)
                        {
                            return color_irrigating_trigger_stress;
                        }
                    }

                    if (irrigating)
                    {
                        return color_irrigating_stress;
                    }
                    else if (triggersIrrigation)
                    {
                        return color_trigger_stress;
                    }
                    else
                    {
                        return color_stressed;
                    }
                }
            }

            return Color.WhiteSmoke;
        }

        public bool ChangesFont
        {
            get { return false; }
        }

        public Font GetFont(int r, int c)
        {
            return null;
        }

        private string scheduleTitle = "";

        /// <summary>
        /// Converts a value from the view's native unit to the chosen one. Nothing changes when the
        /// units combo is disabled or both units match.
        /// </summary>
        private float ApplyUnitsConversion(float val)
        {
            if (cmbUnits.Enabled)
            {
                if (paramUnits[cmbViewMode.SelectedIndex] == RunDataUnitsEnum.Ac_Ft && cmbUnits.SelectedIndex == (int)RunDataUnitsEnum.CFS)
                {
                    return SWAP_Project.AcFtToFlow(val);
                }
                else if (paramUnits[cmbViewMode.SelectedIndex] == RunDataUnitsEnum.CFS && cmbUnits.SelectedIndex == (int)RunDataUnitsEnum.Ac_Ft)
                {
                    return SWAP_Project.FlowToAcFt(val);
                }
            }

            return val;
        }

        private void bSetCurrentCond_Click(object sender, EventArgs e)
        {
            // Changing the view runs cmbViewMode_SelectedIndexChanged, which rebinds the editable
            // Current Conditions view.
            cmbViewMode.SelectedIndex = (int)RunDataEnum.CURRENTCOND;
        }

        private void bShowLegend_Click(object sender, EventArgs e)
        {
            LegendForm lf = new LegendForm();
            lf.Show();
        }

        private void navFormErrorList_DoubleClick(object sender, EventArgs e)
        {
            ErrorNavForm nf = (sender as ListBox).Parent as ErrorNavForm;

            // A successful edit in the node editor marks the project dirty.
            if (nf.GetNode().EditNode())
                proj.Dirty = true;
        }

        /// <summary>
        /// Shows the dialog, which fills the year list through RunDlg_VisibleChanged. It then runs
        /// the latest year in Planning mode on the Flow view and exports calendars when the run
        /// succeeds.
        /// </summary>
        public void GenerateSchedules()
        {
            this.Show();

            if (cmbYear.Items.Count > 0)
            {
                cmbYear.SelectedIndex = cmbYear.Items.Count - 1;
                cmbMode.SelectedIndex = 1;
                cmbViewMode.SelectedIndex = (int)RunDataEnum.FLOW;

                finishedDelegate += new FinishedDelegate(RunDlg_finishedDelegate);
                // BeginInvoke queues the run, so it starts after the current message is handled
                // rather than inside this call.
                this.bRun.BeginInvoke(new EventHandler(bRun_Click));
            }
        }

        void RunDlg_finishedDelegate()
        {
            // The handler removes itself first, so only this one run exports automatically.
            finishedDelegate -= RunDlg_finishedDelegate;
            ExportToCalendar("<All>", 0);
        }

        private void bGraph_Click(object sender, EventArgs e)
        {
            // The graph is titled with the view's text and uses a daily date axis.
            GraphForm graphForm = new GraphForm(cmbViewMode.Text, ZedGraph.DateUnit.Day);
            RangeRegion rr = grdRun.Selection.GetSelectionRegion();

            if (rr == null || rr.Count == 0)
            {
                MessageBox.Show("Please select the rows that contain the data to plot.");
                return;
            }

            if (cmbViewMode.SelectedIndex < 0)
            {
                MessageBox.Show("Please select a parameter to plot.");
                return;
            }

            if (cmbViewMode.SelectedIndex < (int)RunDataEnum.STATS)
            {
                // The y-axis label is the view's native unit description from paramUnits.
                string unitsStr = EnumUtils.GetDescription(paramUnits[cmbViewMode.SelectedIndex]);

                GraphData graphData = graphForm.AddGraph(cmbViewMode.Text, "Date", unitsStr, GraphData.GraphType.Line);

                // Only the first selected range is plotted, one set per grid row keyed by the row
                // label.
                Range r = rr[0];
                for (int row = r.Start.Row; row <= r.End.Row; row++)
                {
                    string setKey = (string)(grdRun[row, 0].Value);

                    ZedGraph.PointPairList pointList = graphData.AddSet(setKey);

                    for (DateTime d = StartDate; d <= EndDate; d = d.AddDays(1))
                    {
                        TimeSpan ts = d - StartDate;
                        // Grid column 0 holds row labels, so day offset n is read from column n +
                        // 1.
                        int dayOffset = ts.Days + 1;

                        float val = (float)ObjectConversions.GetDoubleVal(grdRun[row, dayOffset].Value);
                        pointList.Add(new ZedGraph.XDate(d), val);
                    }
                    if (cmbViewMode.SelectedIndex == (int)RunDataEnum.TAM)
                    {
                        ZedGraph.PointPairList pointList2 = graphData.AddSet("Zero RAM");

                        // Grid row 1 is stream index 0, since row 0 is the header. With a system
                        // filter active, the row indexes displayedStreamIDs instead of the full
                        // stream list.
                        int i = row - 1;
                        StreamNode sn = proj.StreamNodes[i];
                        if (displayedStreamIDs.Count > 0)
                        {
                            sn = proj.container.GetNodeFromID(displayedStreamIDs[i]) as StreamNode;
                        }

                        // Generate flat line for 0 RAM.
                        sn.Data.GetTAM_Capacity(StartDate);
                        // The "Zero RAM" line joins the RAM capacity at the start and at the end
                        // of the run.
                        float currRAM = sn.Data.GetRAM_Capacity(StartDate);

                        pointList2.Add(new ZedGraph.XDate(StartDate), currRAM);

                        sn.Data.GetTAM_Capacity(EndDate);
                        currRAM = sn.Data.GetRAM_Capacity(EndDate);

                        pointList2.Add(new ZedGraph.XDate(EndDate), currRAM);
                    }
                }
            }
            else
            {
                // Statistics have no dates, so every bar sits at January 1 of the run year. Grid
                // column 0 holds row names, so column col is statistic col - 1, which also selects
                // the unit description.
                DateTime jan1 = new DateTime(StartDate.Year, 1, 1);
                Range r = rr[0];
                // Column 0 is skipped even when selected, since it holds labels, not statistics.
                for (int col = Math.Max(r.Start.Column, 1); col <= r.End.Column; col++)
                {
                    string graphKey = (string)(grdRun[0, col].Value);
                    string unitsStr = EnumUtils.GetDescription((StreamData.StreamStatisticsUnits)(col - 1));

                    GraphData graphData = graphForm.AddGraph(graphKey, StartDate.Year.ToString(), unitsStr, GraphData.GraphType.Bar);

                    for (int row = r.Start.Row; row <= r.End.Row; row++)
                    {
                        string setKey = (string)(grdRun[row, 0].Value);

                        ZedGraph.PointPairList pointList = graphData.AddSet(setKey);

                        float val = (float)ObjectConversions.GetDoubleVal(grdRun[row, col].Value);
                        pointList.Add(new ZedGraph.XDate(jan1), val);
                    }
                }
            }
            graphForm.Show();
        }
    }
}

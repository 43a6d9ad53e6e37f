/*
 * Each Demands menu entry either calls SWAP_Project.self directly or first gathers values with
 * AskInputs and the YearBox and Choice helpers, then acts on the project. Entries that change
 * demands call SetDirty, and the ones that move years also refresh period-of-record dependencies.
 * The long CIR recalculation goes through RunJob. Problem lists are passed to ShowErrors, which
 * opens an ErrorNavForm, and reports are written through WriteReport, which asks for the target
 * file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NodeContainer;
using SWAP_NG.Data;
using SWAP_NG.Miscellaneous;
using SWAP_NG.MiscForms;

namespace SWAP_NG
{
    /// <summary>
    /// Demands menu: keeps the demands' CIR, RAM, locations, period and acreage current, lists
    /// demands without data, and writes the acreage, soil and CIR reports.
    /// </summary>
    public partial class SWAPForm
    {
        partial void InitDemandsMenu()
        {
            demandsMenu.DropDownItems.Add("Recalculate &CIR", null, miRecalculateCIR_Click);
            demandsMenu.DropDownItems.Add("Recalculate &RAM", null, delegate { SWAP_Project.self.RecalculateDemandRAM(); });
            demandsMenu.DropDownItems.Add(new ToolStripSeparator());
            demandsMenu.DropDownItems.Add("&Add CIR Locations", null, delegate { SWAP_Project.self.AddLocationToEachDemand(false); });
            demandsMenu.DropDownItems.Add("C&lear CIR Locations", null, miClearCIRLocations_Click);
            demandsMenu.DropDownItems.Add("Set &Period...", null, miSetPeriod_Click);
            demandsMenu.DropDownItems.Add("Cop&y Acreage to Year...", null, miCopyAcreage_Click);
            demandsMenu.DropDownItems.Add("Find &Empty Demands...", null, miFindEmptyDemands_Click);
            demandsMenu.DropDownItems.Add(new ToolStripSeparator());
            demandsMenu.DropDownItems.Add("Acrea&ge Report...", null, miAcreageReport_Click);
            demandsMenu.DropDownItems.Add("&Soil Report...", null, miSoilReport_Click);
            demandsMenu.DropDownItems.Add("CIR Repor&t...", null, miCIRReport_Click);
        }

        /// <summary>
        /// Runs on a BackgroundWorker with the progress dialog; the demands it could not fill are
        /// listed afterwards.
        /// </summary>
        void miRecalculateCIR_Click(object sender, EventArgs e)
        {
            // These locals are captured by both delegates: the worker fills them, and the finished
            // callback reads them once the worker has completed.
            List<string> errors = null;
            List<Node> nodes = null;
            RunJob("Recalculate CIR", delegate(object s, DoWorkEventArgs args)
            {
                SWAP_Project.self.RecalculateDemandCIR((BackgroundWorker)s, out errors, out nodes);
            }, delegate(bool success)
            {
                // After a failure or a cancel, errors may never have been set, so only a
                // successful run lists them. A null noneText means a clean result shows nothing.
                if (success)
                    ShowErrors(errors, nodes, null);
            });
        }

        void miClearCIRLocations_Click(object sender, EventArgs e)
        {
            SWAP_Project.self.ClearCIRLocations();
            SWAP_Project.self.SetDirty();
        }

        void miSetPeriod_Click(object sender, EventArgs e)
        {
            NumericUpDown start = YearBox(SWAP_Project.self.GetStartYear());
            NumericUpDown end = YearBox(SWAP_Project.self.GetEndYear());
            // Cancel returns false and leaves the project untouched.
            if (!AskInputs("Set Period for Demands", new string[] { "Start year", "End year" }, new Control[] { start, end }))
                return;
            SWAP_Project.self.SetPeriodForDemands((int)start.Value, (int)end.Value);
            // Dependent data is refreshed for the new years before the project is marked dirty.
            SWAP_Project.self.UpdatePeriodOfRecordDependencies();
            SWAP_Project.self.SetDirty();
        }

        void miCopyAcreage_Click(object sender, EventArgs e)
        {
            NumericUpDown source = YearBox(SWAP_Project.self.GetEndYear());
            // The default copies the last year into the next one: with an end year of 2010 the
            // dialog offers 2010 to 2011.
            NumericUpDown target = YearBox(SWAP_Project.self.GetEndYear() + 1);
            if (!AskInputs("Copy Acreage to Year", new string[] { "From year", "To year" }, new Control[] { source, target }))
                return;
            SWAP_Project.self.AddAcreageData((int)source.Value, (int)target.Value);
            SWAP_Project.self.UpdatePeriodOfRecordDependencies();
            SWAP_Project.self.SetDirty();
        }

        void miFindEmptyDemands_Click(object sender, EventArgs e)
        {
            NumericUpDown year = YearBox(SWAP_Project.self.GetEndYear());
            if (!AskInputs("Find Empty Demands", new string[] { "Year" }, new Control[] { year }))
                return;
            List<string> messages = new List<string>();
            List<Node> nodes = new List<Node>();
            // Both lists are filled in parallel, so message i refers to node i.
            SWAP_Project.self.FindEmptyDemands((int)year.Value, ref messages, ref nodes);
            ShowErrors(messages, nodes, "Every demand has data for " + year.Value + ".");
        }

        /// <summary>
        /// The messages go into the ErrorNavForm, where double-clicking one opens its node's editor;
        /// noneText, if any, is shown when there are none.
        /// </summary>
        void ShowErrors(List<string> messages, List<Node> nodes, string noneText)
        {
            // An empty list opens no form and reports only through noneText.
            if (messages.Count == 0)
            {
                if (noneText != null)
                    MessageBox.Show(this, noneText, "Demands");
                return;
            }
            ErrorNavForm errorForm = new ErrorNavForm();
            errorForm.SetLists(messages, nodes);
            // The form's only control is its message list.
            errorForm.Controls[0].DoubleClick += errorList_DoubleClick;
            errorForm.Show(this);
            // Focus brings the modeless list in front of the main window.
            errorForm.Focus();
        }

        void errorList_DoubleClick(object sender, EventArgs e)
        {
            // The sender is the message list, and its parent is the ErrorNavForm. GetNode is null
            // when no row is selected, and then no editor opens.
            Node n = ((sender as Control).Parent as ErrorNavForm).GetNode();
            if (n != null)
                SWAP_Project.self.DoEditNode(n);
        }

        void miAcreageReport_Click(object sender, EventArgs e)
        {
            NumericUpDown start = YearBox(SWAP_Project.self.GetStartYear());
            NumericUpDown end = YearBox(SWAP_Project.self.GetEndYear());
            // The report delegate reads the year boxes after the dialog has closed; the controls
            // still hold the chosen values.
            if (AskInputs("Acreage Report", new string[] { "Start year", "End year" }, new Control[] { start, end }))
                WriteReport("Acreage Report", delegate(string f) { SWAP_Project.self.WriteAcreageReport(f, (int)start.Value, (int)end.Value); });
        }

        void miSoilReport_Click(object sender, EventArgs e)
        {
            WriteReport("Soil Report", delegate(string f) { SWAP_Project.self.WriteSoilReport(f); });
        }

        void miCIRReport_Click(object sender, EventArgs e)
        {
            // Later, the selected index is cast back to each enum, which matches only while the
            // enum values run 0, 1, 2... in name order.
            ComboBox mode = Choice(Enum.GetNames(typeof(SWAP_Project.CIRMode)));
            ComboBox units = Choice(Enum.GetNames(typeof(DemandData.Units)));
            List<string> crops = SWAP_Project.self.GetCropNamesInDemands();
            // "(all crops)" at index 0 is passed on as a null crop; any other choice passes its
            // crop name.
            crops.Insert(0, "(all crops)");
            ComboBox crop = Choice(crops.ToArray());
            NumericUpDown start = YearBox(SWAP_Project.self.GetStartYear());
            NumericUpDown end = YearBox(SWAP_Project.self.GetEndYear());
            // Index 0, "Monthly", becomes the true flag handed to WriteCIRReport.
            ComboBox period = Choice("Monthly", "Yearly");
            NumericUpDown startMon = new NumericUpDown();
            NumericUpDown endMon = new NumericUpDown();
            startMon.Minimum = endMon.Minimum = 1;
            startMon.Maximum = endMon.Maximum = 12;
            // The month range starts as the whole year, 1 to 12.
            endMon.Value = 12;
            if (!AskInputs("CIR Report", new string[] { "Report", "Units", "Crop", "Start year", "End year", "Values", "Start month", "End month" },
                new Control[] { mode, units, crop, start, end, period, startMon, endMon }))
                return;
            WriteReport("CIR Report", delegate(string f)
            {
                SWAP_Project.self.WriteCIRReport(f, (int)start.Value, (int)end.Value, (int)startMon.Value, (int)endMon.Value,
                    (SWAP_Project.CIRMode)mode.SelectedIndex, (DemandData.Units)units.SelectedIndex,
                    crop.SelectedIndex == 0 ? null : crop.Text, period.SelectedIndex == 0);
            });
        }

        /// <summary>
        /// Asks the file, writes the report into it, and the project opens it with the desktop's
        /// viewer; where none is installed the file stays and its name is shown.
        /// </summary>
        void WriteReport(string title, Action<string> write)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = title;
            sfd.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
            // Cancelling the file dialog writes nothing.
            if (sfd.ShowDialog(this) != DialogResult.OK)
                return;
            try
            {
                // The write runs on the UI thread. Only Win32Exception is caught here, so any
                // other failure propagates to the caller.
                write(sfd.FileName);
            }
            catch (Win32Exception)
            {
                MessageBox.Show(this, "The report is written to " + sfd.FileName + ". No program is installed here to open it.", title);
            }
        }
    }
}

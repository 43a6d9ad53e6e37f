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
            List<string> errors = null;
            List<Node> nodes = null;
            RunJob("Recalculate CIR", delegate(object s, DoWorkEventArgs args)
            {
                SWAP_Project.self.RecalculateDemandCIR((BackgroundWorker)s, out errors, out nodes);
            }, delegate(bool success)
            {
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
            DemandsInputDlg dlg = new DemandsInputDlg("Set Period for Demands");
            NumericUpDown start = dlg.AddYear("Start year", SWAP_Project.self.GetStartYear());
            NumericUpDown end = dlg.AddYear("End year", SWAP_Project.self.GetEndYear());
            if (!dlg.Ask(this))
                return;
            SWAP_Project.self.SetPeriodForDemands((int)start.Value, (int)end.Value);
            SWAP_Project.self.UpdatePeriodOfRecordDependencies();
            SWAP_Project.self.SetDirty();
        }

        void miCopyAcreage_Click(object sender, EventArgs e)
        {
            DemandsInputDlg dlg = new DemandsInputDlg("Copy Acreage to Year");
            NumericUpDown source = dlg.AddYear("From year", SWAP_Project.self.GetEndYear());
            NumericUpDown target = dlg.AddYear("To year", SWAP_Project.self.GetEndYear() + 1);
            if (!dlg.Ask(this))
                return;
            SWAP_Project.self.AddAcreageData((int)source.Value, (int)target.Value);
            SWAP_Project.self.UpdatePeriodOfRecordDependencies();
            SWAP_Project.self.SetDirty();
        }

        void miFindEmptyDemands_Click(object sender, EventArgs e)
        {
            DemandsInputDlg dlg = new DemandsInputDlg("Find Empty Demands");
            NumericUpDown year = dlg.AddYear("Year", SWAP_Project.self.GetEndYear());
            if (!dlg.Ask(this))
                return;
            List<string> messages = new List<string>();
            List<Node> nodes = new List<Node>();
            SWAP_Project.self.FindEmptyDemands((int)year.Value, ref messages, ref nodes);
            ShowErrors(messages, nodes, "Every demand has data for " + year.Value + ".");
        }

        /// <summary>
        /// The messages go into the ErrorNavForm, where double-clicking one opens its node's editor;
        /// noneText, if any, is shown when there are none.
        /// </summary>
        void ShowErrors(List<string> messages, List<Node> nodes, string noneText)
        {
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
            errorForm.Focus();
        }

        void errorList_DoubleClick(object sender, EventArgs e)
        {
            Node n = ((sender as Control).Parent as ErrorNavForm).GetNode();
            if (n != null)
                SWAP_Project.self.DoEditNode(n);
        }

        void miAcreageReport_Click(object sender, EventArgs e)
        {
            DemandsInputDlg dlg = new DemandsInputDlg("Acreage Report");
            NumericUpDown start = dlg.AddYear("Start year", SWAP_Project.self.GetStartYear());
            NumericUpDown end = dlg.AddYear("End year", SWAP_Project.self.GetEndYear());
            if (dlg.Ask(this))
                WriteReport("Acreage Report", delegate(string f) { SWAP_Project.self.WriteAcreageReport(f, (int)start.Value, (int)end.Value); });
        }

        void miSoilReport_Click(object sender, EventArgs e)
        {
            WriteReport("Soil Report", delegate(string f) { SWAP_Project.self.WriteSoilReport(f); });
        }

        void miCIRReport_Click(object sender, EventArgs e)
        {
            DemandsInputDlg dlg = new DemandsInputDlg("CIR Report");
            ComboBox mode = dlg.AddChoice("Report", Enum.GetNames(typeof(SWAP_Project.CIRMode)));
            ComboBox units = dlg.AddChoice("Units", Enum.GetNames(typeof(DemandData.Units)));
            List<string> crops = SWAP_Project.self.GetCropNamesInDemands();
            crops.Insert(0, "(all crops)");
            ComboBox crop = dlg.AddChoice("Crop", crops.ToArray());
            NumericUpDown start = dlg.AddYear("Start year", SWAP_Project.self.GetStartYear());
            NumericUpDown end = dlg.AddYear("End year", SWAP_Project.self.GetEndYear());
            ComboBox period = dlg.AddChoice("Values", "Monthly", "Yearly");
            NumericUpDown startMon = dlg.Add("Start month", new NumericUpDown());
            NumericUpDown endMon = dlg.Add("End month", new NumericUpDown());
            startMon.Minimum = endMon.Minimum = 1;
            startMon.Maximum = endMon.Maximum = 12;
            endMon.Value = 12;
            if (!dlg.Ask(this))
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
            if (sfd.ShowDialog(this) != DialogResult.OK)
                return;
            try
            {
                write(sfd.FileName);
            }
            catch (Win32Exception)
            {
                MessageBox.Show(this, "The report is written to " + sfd.FileName + ". No program is installed here to open it.", title);
            }
        }

        /// <summary>
        /// A dialog of labelled inputs, one a row, with OK and Cancel.
        /// </summary>
        class DemandsInputDlg : Form
        {
            int top = 12;

            public DemandsInputDlg(string title)
            {
                Text = title;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MaximizeBox = MinimizeBox = false;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterParent;
            }

            public T Add<T>(string label, T c) where T : Control
            {
                Label l = new Label();
                l.Text = label;
                l.Location = new Point(12, top + 3);
                l.AutoSize = true;
                c.Location = new Point(120, top);
                c.Width = 150;
                Controls.Add(l);
                Controls.Add(c);
                top += 30;
                return c;
            }

            /// <summary>
            /// Without demands (year -1) this year is offered.
            /// </summary>
            public NumericUpDown AddYear(string label, int year)
            {
                NumericUpDown n = Add(label, new NumericUpDown());
                n.Minimum = 1900;
                n.Maximum = 2200;
                n.Value = year > 0 ? year : DateTime.Today.Year;
                return n;
            }

            public ComboBox AddChoice(string label, params string[] items)
            {
                ComboBox c = Add(label, new ComboBox());
                c.DropDownStyle = ComboBoxStyle.DropDownList;
                c.Items.AddRange(items);
                c.SelectedIndex = 0;
                return c;
            }

            public bool Ask(IWin32Window owner)
            {
                Button ok = new Button();
                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                ok.Location = new Point(114, top + 8);
                Button cancel = new Button();
                cancel.Text = "Cancel";
                cancel.DialogResult = DialogResult.Cancel;
                cancel.Location = new Point(195, top + 8);
                Controls.Add(ok);
                Controls.Add(cancel);
                AcceptButton = ok;
                CancelButton = cancel;
                ClientSize = new Size(282, top + 42);
                return ShowDialog(owner) == DialogResult.OK;
            }
        }
    }
}

/*
 * Collects the export's scope from two drop-downs that the caller reads after OK. The group list
 * starts with "<All>" and then the keys of the CanalGroup passed in. The month list starts with
 * "<All>" and then the twelve month names of the current culture. Add Group writes straight into
 * that same groups collection, so a group made here is kept by the caller as well.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using SWAP_NG.Data;

namespace SWAP_NG.MiscForms
{
    /// <summary>
    /// Chooses what the calendar export covers: one canal group or "&lt;All&gt;", and the whole season
    /// (index 0) or one calendar month (index = month number). A group is made (or replaced) in
    /// the project's groups from a name and the checked canals.
    /// </summary>
    public class CalendarExportForm : Form
    {
        public ComboBox cmbGroup;
        public ComboBox cmbMonth;
        private Label label1;
        private Label label2;
        private Button bOK;
        private Button bCancel;
        public TextBox txtGroupName;
        public CheckedListBox clbStreams;
        public Button bAddGroup;
        private Label label3;
        /// <summary>
        /// Held from the constructor so that bAddGroup_Click can add entries to it or replace them.
        /// </summary>
        CanalGroup groups;

        public CalendarExportForm(CanalGroup groups, List<string> streamNames)
        {
            InitializeComponent();
            this.groups = groups;
            clbStreams.Items.AddRange(streamNames.ToArray());
            cmbGroup.Items.Add("<All>");
            foreach (string key in groups.Keys)
                cmbGroup.Items.Add(key);
            // Index 0 is "<All>", so the form opens set to every group.
            cmbGroup.SelectedIndex = 0;
            cmbMonth.Items.Add("<All>");
            for (int m = 1; m <= 12; m++)
                cmbMonth.Items.Add(CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(m));
            cmbMonth.SelectedIndex = 0;
        }

        private void bAddGroup_Click(object sender, EventArgs e)
        {
            string name = txtGroupName.Text.Trim();
            List<string> canals = new List<string>();
            foreach (object item in clbStreams.CheckedItems)
                canals.Add((string)item);
            // Nothing changes for a blank name, for the reserved "<All>" (it would clash with the
            // first drop-down entry) or for a group with no checked canals.
            if (name == "" || name == "<All>" || canals.Count == 0)
                return;
            // An existing name gets its canal list replaced, not merged.
            groups[name] = canals;
            // When a group is replaced, this check stops its name from appearing twice in the
            // drop-down.
            if (!cmbGroup.Items.Contains(name))
                cmbGroup.Items.Add(name);
            cmbGroup.SelectedItem = name;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.cmbGroup = new ComboBox();
            this.label2 = new Label();
            this.cmbMonth = new ComboBox();
            this.bOK = new Button();
            this.bCancel = new Button();
            this.label3 = new Label();
            this.txtGroupName = new TextBox();
            this.clbStreams = new CheckedListBox();
            this.bAddGroup = new Button();
            this.label1.Text = "Canal group:";
            this.label1.Location = new Point(12, 15);
            this.label1.AutoSize = true;
            this.cmbGroup.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbGroup.Location = new Point(100, 12);
            this.cmbGroup.Size = new Size(160, 21);
            this.label2.Text = "Month:";
            this.label2.Location = new Point(12, 42);
            this.label2.AutoSize = true;
            this.cmbMonth.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbMonth.Location = new Point(100, 39);
            this.cmbMonth.Size = new Size(160, 21);
            this.bOK.Text = "OK";
            this.bOK.DialogResult = DialogResult.OK;
            this.label3.Text = "New group:";
            this.label3.Location = new Point(12, 72);
            this.label3.AutoSize = true;
            this.txtGroupName.Location = new Point(100, 69);
            this.txtGroupName.Size = new Size(160, 20);
            this.clbStreams.CheckOnClick = true;
            this.clbStreams.Location = new Point(100, 95);
            this.clbStreams.Size = new Size(160, 94);
            this.bAddGroup.Text = "Add Group";
            this.bAddGroup.Location = new Point(12, 95);
            this.bAddGroup.Size = new Size(80, 23);
            this.bAddGroup.Click += new EventHandler(this.bAddGroup_Click);
            this.bOK.Location = new Point(104, 200);
            this.bCancel.Text = "Cancel";
            this.bCancel.DialogResult = DialogResult.Cancel;
            this.bCancel.Location = new Point(185, 200);
            this.Controls.AddRange(new Control[] { this.label1, this.cmbGroup, this.label2, this.cmbMonth,
                this.label3, this.txtGroupName, this.clbStreams, this.bAddGroup, this.bOK, this.bCancel });
            this.AcceptButton = this.bOK;
            this.CancelButton = this.bCancel;
            this.ClientSize = new Size(272, 234);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Text = "Export Calendar";
        }
    }
}

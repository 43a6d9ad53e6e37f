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
    /// (index 0) or one calendar month (index = month number).
    /// </summary>
    public class CalendarExportForm : Form
    {
        public ComboBox cmbGroup;
        public ComboBox cmbMonth;
        private Label label1;
        private Label label2;
        private Button bOK;
        private Button bCancel;

        public CalendarExportForm(CanalGroup groups, List<string> streamNames)
        {
            InitializeComponent();
            cmbGroup.Items.Add("<All>");
            foreach (string key in groups.Keys)
                cmbGroup.Items.Add(key);
            cmbGroup.SelectedIndex = 0;
            cmbMonth.Items.Add("<All>");
            for (int m = 1; m <= 12; m++)
                cmbMonth.Items.Add(CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(m));
            cmbMonth.SelectedIndex = 0;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.cmbGroup = new ComboBox();
            this.label2 = new Label();
            this.cmbMonth = new ComboBox();
            this.bOK = new Button();
            this.bCancel = new Button();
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
            this.bOK.Location = new Point(104, 72);
            this.bCancel.Text = "Cancel";
            this.bCancel.DialogResult = DialogResult.Cancel;
            this.bCancel.Location = new Point(185, 72);
            this.Controls.AddRange(new Control[] { this.label1, this.cmbGroup, this.label2, this.cmbMonth, this.bOK, this.bCancel });
            this.AcceptButton = this.bOK;
            this.CancelButton = this.bCancel;
            this.ClientSize = new Size(272, 106);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Text = "Export Calendar";
        }
    }
}

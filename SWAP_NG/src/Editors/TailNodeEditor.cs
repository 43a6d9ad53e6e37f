/*
 * Edits a deep copy of a tail node's data. The name and riparian ET are edited in text boxes, and
 * the daily minimum outflow in a grid that TableDataClass fills from the copy's MinOutflow series.
 * OK parses the ET first and closes the dialog only when the parse succeeds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IDS;
using SWAP_NG.Data;

namespace SWAP_NG.Editors
{
    /// <summary>
    /// Edits a copy of a tail node's data: name, riparian ET and the daily minimum outflow. OK keeps
    /// the copy in TND; Cancel drops it.
    /// </summary>
    public class TailNodeEditor : Form
    {
        public TailNodeData TND;
        TableDataClass tdc;

        private Label label1;
        private TextBox txtName;
        private Label label2;
        private TextBox txtRiparianET;
        private Label label3;
        private IDSGrid grdMinOutflow;
        private Button bOK;
        private Button bCancel;

        public TailNodeEditor(TailNodeData tnd)
        {
            InitializeComponent();
            TND = (TailNodeData)tnd.DeepCopy();
            txtName.Text = TND.name;
            txtRiparianET.Text = TND.riparianET.ToString();
            tdc = new TableDataClass(ref grdMinOutflow);
            // The series is taken from the copy, not from the caller's data.
            TimeData minOutflow = TND.yd_tailnode[(int)TailNodeData.TailNodeDataEnum.MinOutflow];
            tdc.UpdateTable(TimeData.TimeEnum.DAILY, TimeData.YearTypeEnum.CALENDAR, ref minOutflow, 2);
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // TryParse writes straight into the copy. On failure it stores 0 there and the dialog
            // stays open.
            if (!float.TryParse(txtRiparianET.Text, out TND.riparianET))
            {
                MessageBox.Show("Riparian ET is not a number.");
                return;
            }
            TND.name = txtName.Text;
            // bOK has no DialogResult of its own, so OK closes the dialog only here.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtName = new TextBox();
            this.label2 = new Label();
            this.txtRiparianET = new TextBox();
            this.label3 = new Label();
            this.grdMinOutflow = new IDSGrid();
            this.bOK = new Button();
            this.bCancel = new Button();
            this.label1.Text = "Name:";
            this.label1.Location = new Point(12, 15);
            this.label1.AutoSize = true;
            this.txtName.Location = new Point(120, 12);
            this.txtName.Size = new Size(180, 20);
            this.label2.Text = "Riparian ET:";
            this.label2.Location = new Point(12, 41);
            this.label2.AutoSize = true;
            this.txtRiparianET.Location = new Point(120, 38);
            this.txtRiparianET.Size = new Size(80, 20);
            this.label3.Text = "Minimum Outflow (CFS):";
            this.label3.Location = new Point(12, 68);
            this.label3.AutoSize = true;
            this.grdMinOutflow.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grdMinOutflow.Location = new Point(12, 88);
            this.grdMinOutflow.Size = new Size(456, 300);
            this.bOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bOK.Text = "OK";
            this.bOK.Location = new Point(312, 398);
            this.bOK.Click += new EventHandler(this.bOK_Click);
            this.bCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bCancel.Text = "Cancel";
            this.bCancel.DialogResult = DialogResult.Cancel;
            this.bCancel.Location = new Point(393, 398);
            // sized before the anchored controls join, so they keep their places
            this.ClientSize = new Size(480, 432);
            this.Controls.AddRange(new Control[] { this.label1, this.txtName, this.label2, this.txtRiparianET, this.label3,
                this.grdMinOutflow, this.bOK, this.bCancel });
            this.AcceptButton = this.bOK;
            this.CancelButton = this.bCancel;
            this.Text = "Tail Node Properties";
        }
    }
}

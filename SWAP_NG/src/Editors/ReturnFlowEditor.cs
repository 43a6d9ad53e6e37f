/*
 * Works on a deep copy of a ReturnFlowData. The grid's DataSource is that copy, so grid edits and
 * day-count changes touch only the copy. The day counter grows or trims the copy's rfDaily list,
 * and the OK click copies the name text into it before the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IDS;
using SWAP_NG.Data;

namespace SWAP_NG.Editors
{
    /// <summary>
    /// Edits a copy of a return flow's data: its name and the daily return-flow percentages (how
    /// many days, and the percent on each). OK keeps the copy in returnFlowData; Cancel drops it.
    /// </summary>
    public class ReturnFlowEditor : Form
    {
        public ReturnFlowData returnFlowData;

        private Label label1;
        private TextBox txtName;
        private Label label2;
        private NumericUpDown nudDays;
        private IDSGrid grdReturnFlow;
        private Button bOK;
        private Button bCancel;

        public ReturnFlowEditor(ReturnFlowData rfd)
        {
            InitializeComponent();
            // The caller's object stays unchanged unless the caller takes returnFlowData
            // afterwards.
            returnFlowData = (ReturnFlowData)rfd.DeepCopy();
            txtName.Text = returnFlowData.name;
            // The handler is attached after Value is set, so filling the counter does not resize
            // the list. Maximum (365) is set in InitializeComponent, which runs first.
            nudDays.Value = returnFlowData.rfDaily.Count;
            nudDays.ValueChanged += new EventHandler(nudDays_ValueChanged);
            grdReturnFlow.DataSource = returnFlowData;
        }

        /// <summary>
        /// Days added start at 0 percent; days removed are dropped from the end.
        /// </summary>
        private void nudDays_ValueChanged(object sender, EventArgs e)
        {
            int n = (int)nudDays.Value;
            // For example, a list of 3 days set to 5 gains two 0 entries. Set to 2, RemoveRange(2,
            // 1) drops the last one.
            while (returnFlowData.rfDaily.Count < n)
                returnFlowData.rfDaily.Add(0);
            if (returnFlowData.rfDaily.Count > n)
                returnFlowData.rfDaily.RemoveRange(n, returnFlowData.rfDaily.Count - n);
            grdReturnFlow.DataSource = returnFlowData;
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // Runs on the OK click. The button's DialogResult then closes the dialog with OK.
            returnFlowData.name = txtName.Text;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtName = new TextBox();
            this.label2 = new Label();
            this.nudDays = new NumericUpDown();
            this.grdReturnFlow = new IDSGrid();
            this.bOK = new Button();
            this.bCancel = new Button();
            this.label1.Text = "Name:";
            this.label1.Location = new Point(12, 15);
            this.label1.AutoSize = true;
            this.txtName.Location = new Point(120, 12);
            this.txtName.Size = new Size(180, 20);
            this.label2.Text = "Days of return flow:";
            this.label2.Location = new Point(12, 41);
            this.label2.AutoSize = true;
            this.nudDays.Location = new Point(120, 38);
            this.nudDays.Size = new Size(60, 20);
            this.nudDays.Maximum = 365;
            this.grdReturnFlow.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grdReturnFlow.Location = new Point(12, 66);
            this.grdReturnFlow.Size = new Size(456, 80);
            this.bOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bOK.Text = "OK";
            this.bOK.DialogResult = DialogResult.OK;
            this.bOK.Location = new Point(312, 156);
            this.bOK.Click += new EventHandler(this.bOK_Click);
            this.bCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bCancel.Text = "Cancel";
            this.bCancel.DialogResult = DialogResult.Cancel;
            this.bCancel.Location = new Point(393, 156);
            // sized before the anchored controls join, so they keep their places
            this.ClientSize = new Size(480, 190);
            this.Controls.AddRange(new Control[] { this.label1, this.txtName, this.label2, this.nudDays, this.grdReturnFlow,
                this.bOK, this.bCancel });
            this.AcceptButton = this.bOK;
            this.CancelButton = this.bCancel;
            this.Text = "Return Flow Properties";
        }
    }
}

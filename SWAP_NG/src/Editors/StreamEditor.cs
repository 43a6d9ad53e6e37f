/*
 * Builds its form in code as labelled rows, with one text box per entry of valFields. Eval reads
 * and writes those entries by field name on a deep copy of the StreamData. The constructor fills
 * the controls from the copy. OK parses every number before changing anything, so a bad entry
 * leaves the copy as it was and the dialog open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IDS;
using SWAP_NG.Data;
using SWAP_NG.Nodes;

namespace SWAP_NG.Editors
{
    /// <summary>
    /// Edits a copy of a stream's data: name, type, physical and irrigation parameters and the
    /// weekly irrigation days. OK writes the controls into the copy, SD; Cancel drops it.
    /// </summary>
    public class StreamEditor : Form
    {
        public StreamData SD;

        /// <summary>
        /// valFields[i], valLabels[i] and txtVals[i] all describe the same field, so both arrays
        /// must keep the same length and order.
        /// </summary>
        static readonly string[] valFields = { "length", "distFromHeadgate", "xsecArea", "conveyance", "appEff", "outflowMin",
            "inflowMax", "flowToIrrigation", "travelTime", "daysToIrrig", "conLossAdditionalMiles" };
        static readonly string[] valLabels = { "Length (miles)", "Distance From Headgate (miles)", "Cross Section Area (sq ft)",
            "Conveyance Loss (fraction per mile)", "Application Efficiency (fraction)", "Min Outflow (CFS)", "Max Inflow (CFS)",
            "Flow For Irrigation (CFS)", "Travel Time (days)", "Irrigation Duration (days)", "Conveyance Loss Additional Miles" };

        private TextBox txtName;
        private ComboBox cmbType;
        private TextBox[] txtVals;
        private CheckBox cbTopOfSystem;
        private CheckBox cbIndependent;
        private CheckBox[] cbDays;
        private Button bOK;
        private Button bCancel;

        public StreamEditor(StreamNode node, StreamData sd)
        {
            InitializeComponent();
            SD = (StreamData)sd.DeepCopy();
            txtName.Text = SD.name;
            // The combo index is the enum value plus one: value 0 shows at index 1, and index 0
            // stands for value -1.
            cmbType.SelectedIndex = (int)SD.streamType + 1;
            for (int i = 0; i < valFields.Length; i++)
                txtVals[i].Text = Eval.GetVal(SD, valFields[i]).ToString();
            cbTopOfSystem.Checked = SD.IsTopOfSystem;
            cbIndependent.Checked = SD.IsIndependent;
            // cbDays[0] is labelled "Sun", so schedule index 0 pairs with Sunday.
            for (int i = 0; i < 7; i++)
                cbDays[i].Checked = SD.weeklyIrrigSchedule[i];
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            float[] vals = new float[valFields.Length];
            for (int i = 0; i < valFields.Length; i++)
            {
                // Parsing uses the current culture, as does ToString in the constructor. On a
                // failure the method returns without setting DialogResult, so the form stays open.
                if (!float.TryParse(txtVals[i].Text, out vals[i]))
                {
                    MessageBox.Show(valLabels[i] + " is not a number.");
                    return;
                }
            }
            SD.name = txtName.Text;
            // Reverses the plus-one offset applied in the constructor.
            SD.streamType = (StreamData.StreamTypes)(cmbType.SelectedIndex - 1);
            for (int i = 0; i < valFields.Length; i++)
                Eval.SetVal(SD, valFields[i], vals[i]);
            SD.IsTopOfSystem = cbTopOfSystem.Checked;
            SD.IsIndependent = cbIndependent.Checked;
            for (int i = 0; i < 7; i++)
                SD.weeklyIrrigSchedule[i] = cbDays[i].Checked;
            // bOK has no DialogResult of its own, so OK closes the dialog only here.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Rows stack 26 px apart from y = 12. Name and type end at y = 64 and the eleven values at
        /// 350. The checkboxes take y = 350, the days y = 378, and the buttons y = 412, so the
        /// client height is 448.
        /// </summary>
        private void InitializeComponent()
        {
            int y = 12;
            this.txtName = new TextBox();
            this.cmbType = new ComboBox();
            this.cmbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbType.Items.AddRange(new object[] { "Unknown", "Canal", "Lateral", "Check" });
            AddRow("Name:", this.txtName, ref y);
            AddRow("Type:", this.cmbType, ref y);
            this.txtVals = new TextBox[valFields.Length];
            for (int i = 0; i < valFields.Length; i++)
            {
                this.txtVals[i] = new TextBox();
                AddRow(valLabels[i] + ":", this.txtVals[i], ref y);
            }
            this.cbTopOfSystem = new CheckBox();
            this.cbTopOfSystem.Text = "Top of system";
            this.cbTopOfSystem.Location = new Point(12, y);
            this.cbTopOfSystem.AutoSize = true;
            this.cbIndependent = new CheckBox();
            this.cbIndependent.Text = "Independent system";
            this.cbIndependent.Location = new Point(220, y);
            this.cbIndependent.AutoSize = true;
            this.Controls.Add(this.cbTopOfSystem);
            this.Controls.Add(this.cbIndependent);
            y += 28;
            string[] days = { "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat" };
            this.cbDays = new CheckBox[7];
            for (int i = 0; i < 7; i++)
            {
                this.cbDays[i] = new CheckBox();
                this.cbDays[i].Text = days[i];
                this.cbDays[i].Location = new Point(12 + i * 56, y);
                this.cbDays[i].Size = new Size(54, 20);
                this.Controls.Add(this.cbDays[i]);
            }
            y += 34;
            this.bOK = new Button();
            this.bOK.Text = "OK";
            this.bOK.Location = new Point(232, y);
            this.bOK.Click += new EventHandler(this.bOK_Click);
            this.bCancel = new Button();
            this.bCancel.Text = "Cancel";
            this.bCancel.DialogResult = DialogResult.Cancel;
            this.bCancel.Location = new Point(318, y);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.bCancel);
            this.AcceptButton = this.bOK;
            this.CancelButton = this.bCancel;
            this.ClientSize = new Size(410, y + 36);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Text = "Stream Properties";
        }

        /// <summary>
        /// The label goes at x = 12, 3 px lower to line up with the control at x = 236. y then
        /// advances to the next row.
        /// </summary>
        private void AddRow(string label, Control c, ref int y)
        {
            Label l = new Label();
            l.Text = label;
            l.Location = new Point(12, y + 3);
            l.Size = new Size(220, 16);
            c.Location = new Point(236, y);
            c.Size = new Size(160, 20);
            this.Controls.Add(l);
            this.Controls.Add(c);
            y += 26;
        }
    }
}

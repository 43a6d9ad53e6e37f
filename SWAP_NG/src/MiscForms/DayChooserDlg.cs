/*
 * Holds text that callers build up through Clear, AddOutput and NewLine, next to a day slider.
 * Configure must run before the slider is used, because it sets startDate, and the ValueChanged
 * handler turns each slider value into a date from startDate. The label always shows the start
 * date plus the slider offset.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SWAP_NG.MiscForms
{
    /// <summary>
    /// Shows a run's irrigation summary and a slider over the days of the run; the slider's value
    /// is the day offset from the start date. Closing only hides it, so it is reused.
    /// </summary>
    public class DayChooserDlg : Form
    {
        DateTime startDate;

        private RichTextBox rtbOutput;
        public TrackBar tbOutput;
        private Label lblDay;

        public DayChooserDlg()
        {
            InitializeComponent();
        }

        public void Clear()
        {
            rtbOutput.Clear();
        }

        public void NewLine()
        {
            rtbOutput.AppendText("\n");
        }

        public void AddOutput(string text, bool bold)
        {
            // Putting the caret at the end before setting SelectionFont styles only the text
            // appended next and leaves earlier text alone.
            rtbOutput.SelectionStart = rtbOutput.TextLength;
            rtbOutput.SelectionFont = new Font(rtbOutput.Font, bold ? FontStyle.Bold : FontStyle.Regular);
            rtbOutput.AppendText(text);
        }

        /// <summary>
        /// One slider step per day from start to end.
        /// </summary>
        public void Configure(DateTime start, DateTime end)
        {
            startDate = start;
            tbOutput.Minimum = 0;
            // Whole days between the dates: 1 April to 30 April gives 29, so the slider runs
            // 0..29. An end before the start is clamped to 0, leaving one position.
            tbOutput.Maximum = Math.Max(0, (end - start).Days);
            tbOutput.Value = 0;
            // ValueChanged does not fire when the value is already 0, so the label is set here
            // directly.
            lblDay.Text = startDate.ToShortDateString();
        }

        private void tbOutput_ValueChanged(object sender, EventArgs e)
        {
            lblDay.Text = startDate.AddDays(tbOutput.Value).ToShortDateString();
        }

        private void DayChooserDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close keeps the form and its text alive for the next Show.
            e.Cancel = true;
            Hide();
        }

        private void InitializeComponent()
        {
            this.rtbOutput = new RichTextBox();
            this.tbOutput = new TrackBar();
            this.lblDay = new Label();
            this.rtbOutput.ReadOnly = true;
            this.rtbOutput.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.rtbOutput.Location = new Point(12, 12);
            this.rtbOutput.Size = new Size(400, 220);
            this.tbOutput.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbOutput.Location = new Point(12, 240);
            this.tbOutput.Size = new Size(300, 45);
            this.tbOutput.ValueChanged += new EventHandler(this.tbOutput_ValueChanged);
            this.lblDay.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.lblDay.Location = new Point(320, 244);
            this.lblDay.Size = new Size(92, 20);
            this.Controls.AddRange(new Control[] { this.rtbOutput, this.tbOutput, this.lblDay });
            this.ClientSize = new Size(424, 290);
            this.Text = "Output By Day";
            this.FormClosing += new FormClosingEventHandler(this.DayChooserDlg_FormClosing);
        }
    }
}

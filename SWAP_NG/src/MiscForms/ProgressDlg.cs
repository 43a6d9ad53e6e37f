/*
 * The constructor subscribes once to the worker's progress and completion events. Each Run stores
 * a new callback, resets the bar and the label, shows the form and starts the worker with args.
 * Progress reports move the bar and replace the label text. On completion an error is shown in a
 * message box, and the callback gets the success flag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SWAP_NG.Miscellaneous
{
    /// <summary>
    /// Runs a BackgroundWorker and shows its progress (percent and message) with a Cancel button.
    /// When the worker stops, the finished callback learns whether it succeeded: no error, not
    /// cancelled, and a result of null or 0. Closing only cancels and hides, so the dialog is reused.
    /// </summary>
    public class ProgressDlg : Form
    {
        BackgroundWorker worker;
        /// <summary>
        /// Replaced on every Run; it is null when Run was given no callback, and the completion
        /// handler checks for that.
        /// </summary>
        Action<bool> finished;

        private Label lblMessage;
        private ProgressBar progressBar;
        private Button bCancel;

        public ProgressDlg(BackgroundWorker bw)
        {
            InitializeComponent();
            worker = bw;
            worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
        }

        public void Run(object[] args, Action<bool> finishedCallback)
        {
            finished = finishedCallback;
            progressBar.Value = 0;
            lblMessage.Text = "";
            Show();
            // BackgroundWorker throws if it is still busy, so a second Run must wait until the
            // previous job has completed.
            worker.RunWorkerAsync(args);
        }

        void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // ProgressBar rejects values outside its 0..100 range, so a report of 130 shows as 100
            // and one of -5 as 0.
            progressBar.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
            if (e.UserState != null)
                lblMessage.Text = e.UserState.ToString();
        }

        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
                MessageBox.Show(e.Error.Message, "Error");
            // A Result of null or boxed 0 counts as success. A Result of 1 or any other value
            // counts as failure even with no error.
            bool success = e.Error == null && !e.Cancelled && (e.Result == null || e.Result.Equals(0));
            if (finished != null)
                finished(success);
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            // CancelAsync only raises CancellationPending; the job itself has to check it and
            // stop.
            worker.CancelAsync();
        }

        private void ProgressDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The close is cancelled, so the same dialog and its event subscriptions stay usable
            // for the next Run.
            e.Cancel = true;
            worker.CancelAsync();
            Hide();
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.progressBar = new ProgressBar();
            this.bCancel = new Button();
            this.lblMessage.Location = new Point(12, 12);
            this.lblMessage.Size = new Size(360, 20);
            this.progressBar.Location = new Point(12, 36);
            this.progressBar.Size = new Size(360, 20);
            this.bCancel.Text = "Cancel";
            this.bCancel.Location = new Point(297, 66);
            this.bCancel.Click += new EventHandler(this.bCancel_Click);
            this.Controls.AddRange(new Control[] { this.lblMessage, this.progressBar, this.bCancel });
            this.ClientSize = new Size(384, 100);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Text = "Progress";
            this.FormClosing += new FormClosingEventHandler(this.ProgressDlg_FormClosing);
        }
    }
}

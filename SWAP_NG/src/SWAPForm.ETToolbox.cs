using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IDS;
using SWAP_NG.Data;
using SWAP_NG.Miscellaneous;

namespace SWAP_NG
{
    /// <summary>
    /// Data menu, ET Toolbox: load reach files from the web (ETToolboxUrl) or from a folder into the
    /// project's ET database, build projected ET from historical years, and the USBR weather-station
    /// list (USBRUrl). Each job runs on a BackgroundWorker driven by a ProgressDlg.
    /// </summary>
    public partial class SWAPForm
    {
        static readonly string[] projModeNames = { "Average", "Rotating", "Stair-step" };
        static readonly TimeData.ForecastEnum[] projModes = { TimeData.ForecastEnum.FORECAST_AVERAGE,
            TimeData.ForecastEnum.FORECAST_HISTORICAL, TimeData.ForecastEnum.FORECAST_GIVEN_YEAR };

        partial void InitETToolboxMenu()
        {
            ToolStripMenuItem ett = new ToolStripMenuItem("ET &Toolbox");
            ett.DropDownItems.Add("Load From &Web...", null, miETTWeb_Click);
            ett.DropDownItems.Add("Load &Historical Files...", null, miETTHistorical_Click);
            ett.DropDownItems.Add("Build &Projected ET...", null, miETTProjected_Click);
            ett.DropDownItems.Add("Weather &Stations...", null, delegate { ChooseWeatherStation(null); });
            dataMenu.DropDownItems.Add(ett);
        }

        void miETTWeb_Click(object sender, EventArgs e)
        {
            ComboBox cmbReach = ReachCombo();
            NumericUpDown nudYear = YearBox(DateTime.Today.Year);
            if (AskInputs("Load ET Toolbox Data From Web", new string[] { "Reach", "Year (one reach)" }, new Control[] { cmbReach, nudYear }))
            {
                // All reaches: the projected-data files of every reach, whatever the year.
                if (cmbReach.SelectedIndex == 0)
                    LoadETToolboxFromWeb("", 0);
                else
                    LoadETToolboxFromWeb(cmbReach.Text, (int)nudYear.Value);
            }
        }

        void miETTHistorical_Click(object sender, EventArgs e)
        {
            TextBox txtFolder = new TextBox();
            txtFolder.Tag = "folder";
            ComboBox cmbReach = ReachCombo();
            if (AskInputs("Load Historical ET Toolbox Files", new string[] { "Folder", "Reach" }, new Control[] { txtFolder, cmbReach }))
                LoadETToolboxHistorical(txtFolder.Text, cmbReach.SelectedIndex == 0 ? "*" : cmbReach.Text);
        }

        void miETTProjected_Click(object sender, EventArgs e)
        {
            ICIR db = SWAP_Project.self.ET_DB;
            ComboBox cmbSource = new ComboBox();
            cmbSource.DropDownStyle = ComboBoxStyle.DropDownList;
            if (db != null)
            {
                // The database's current source, else its first.
                cmbSource.Items.AddRange(db.Sources.ToArray());
                cmbSource.SelectedItem = db.sourceType;
                if (cmbSource.SelectedIndex < 0 && cmbSource.Items.Count > 0)
                    cmbSource.SelectedIndex = 0;
            }
            ComboBox cmbMode = Choice(projModeNames);
            TextBox txtYears = new TextBox();
            NumericUpDown nudStart = YearBox(DateTime.Today.Year);
            if (AskInputs("Build Projected ET", new string[] { "Source", "Mode", "Historical years (e.g. 2007, 2008)", "Projected start year" },
                new Control[] { cmbSource, cmbMode, txtYears, nudStart }))
            {
                List<int> years = new List<int>();
                foreach (string s in txtYears.Text.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    years.Add(int.Parse(s));
                // BuildProjectedET reads the years from the first to the last listed.
                years.Sort();
                if (db != null)
                    db.sourceType = cmbSource.Text;
                BuildProjectedET(projModes[cmbMode.SelectedIndex], years, (int)nudStart.Value);
            }
        }

        /// <summary>
        /// Downloads one reach's file for the year, or with an empty reach the projected-data files
        /// of all reaches, into the project's ET database.
        /// </summary>
        public BackgroundWorker LoadETToolboxFromWeb(string reach, int year)
        {
            return RunETJob(delegate(ICIR db, BackgroundWorker bw, DoWorkEventArgs e)
            {
                db.ReadWeb(reach, year, bw, e, SWAP_Project.self.ettData);
            });
        }

        /// <summary>
        /// Reads the folder's REA&lt;reach&gt;.ettool* files ("*": every reach) into the project's ET
        /// database.
        /// </summary>
        public BackgroundWorker LoadETToolboxHistorical(string folder, string reach)
        {
            return RunETJob(delegate(ICIR db, BackgroundWorker bw, DoWorkEventArgs e)
            {
                db.ReadHistorical(folder, reach, bw, e, SWAP_Project.self.ettData);
            });
        }

        /// <summary>
        /// Replaces the ET and precipitation of the current source from projStartYear on with values
        /// built from the historical years.
        /// </summary>
        public BackgroundWorker BuildProjectedET(TimeData.ForecastEnum mode, List<int> years, int projStartYear)
        {
            return RunETJob(delegate(ICIR db, BackgroundWorker bw, DoWorkEventArgs e)
            {
                bw.ReportProgress(0, "Building projected ET for " + projStartYear);
                db.BuildProjectedET(mode, years, projStartYear, years.Count);
            });
        }

        /// <summary>
        /// Loads the USBR weather-station list in the background and shows it; chosen, when given,
        /// receives the file code of the station picked with OK.
        /// </summary>
        public void ChooseWeatherStation(Action<string> chosen)
        {
            SortedDictionary<string, string> codes = null;
            RunJob(null, delegate(object sender, DoWorkEventArgs e)
            {
                (sender as BackgroundWorker).ReportProgress(0, "Loading weather stations");
                codes = SWAP_Project.self.LoadETTWeatherCodes();
            }, delegate(bool ok)
            {
                if (!ok)
                    return;
                if (codes == null)
                {
                    MessageBox.Show("Could not read the weather station list.", "Weather Stations");
                    return;
                }
                ListBox lb = new ListBox();
                lb.Height = 200;
                foreach (KeyValuePair<string, string> kvp in codes)
                    lb.Items.Add(kvp.Key + " (" + kvp.Value + ")");
                if (AskInputs("Weather Stations", new string[] { "Station" }, new Control[] { lb }) && lb.SelectedIndex >= 0 && chosen != null)
                    chosen(new List<string>(codes.Values)[lb.SelectedIndex]);
            });
        }

        /// <summary>
        /// Runs job on the project's ET database; the database's bw is the worker while it runs,
        /// and its cached source, periods and lists are rebuilt afterwards.
        /// </summary>
        BackgroundWorker RunETJob(Action<ICIR, BackgroundWorker, DoWorkEventArgs> job)
        {
            ICIR db = SWAP_Project.self.ET_DB;
            if (db == null)
            {
                MessageBox.Show("There is no ET defined.  Please choose an ET database first.");
                return null;
            }
            BackgroundWorker worker = RunJob(null, delegate(object sender, DoWorkEventArgs e)
            {
                job(db, sender as BackgroundWorker, e);
                db.BuildCache(sender as BackgroundWorker);
            }, null);
            db.bw = worker;
            return worker;
        }

        static ComboBox ReachCombo()
        {
            ComboBox cmb = new ComboBox();
            cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb.Items.Add("All reaches");
            for (int i = 1; i <= 8; i++)
                cmb.Items.Add(i.ToString());
            cmb.SelectedIndex = 1;
            return cmb;
        }

        /// <summary>
        /// Without demands (year -1) this year is offered.
        /// </summary>
        static NumericUpDown YearBox(int year)
        {
            NumericUpDown nud = new NumericUpDown();
            nud.Minimum = 1900;
            nud.Maximum = 2200;
            nud.Value = year > 0 ? year : DateTime.Today.Year;
            return nud;
        }

        static ComboBox Choice(params string[] items)
        {
            ComboBox cmb = new ComboBox();
            cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb.Items.AddRange(items);
            cmb.SelectedIndex = 0;
            return cmb;
        }

        /// <summary>
        /// An OK/Cancel dialog with one labelled row per input; a TextBox tagged "folder" gets a
        /// browse button.
        /// </summary>
        bool AskInputs(string title, string[] labels, Control[] inputs)
        {
            Form dlg = new Form();
            dlg.Text = title;
            dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
            dlg.StartPosition = FormStartPosition.CenterParent;
            int y = 12;
            for (int i = 0; i < inputs.Length; i++)
            {
                Label l = new Label();
                l.Text = labels[i];
                l.Location = new Point(12, y + 3);
                l.Size = new Size(200, 20);
                inputs[i].Location = new Point(220, y);
                inputs[i].Width = 240;
                dlg.Controls.Add(l);
                dlg.Controls.Add(inputs[i]);
                if ((inputs[i].Tag as string) == "folder")
                {
                    TextBox txt = inputs[i] as TextBox;
                    Button browse = new Button();
                    browse.Text = "...";
                    browse.Location = new Point(466, y);
                    browse.Width = 30;
                    browse.Click += delegate
                    {
                        FolderBrowserDialog fbd = new FolderBrowserDialog();
                        fbd.SelectedPath = txt.Text;
                        if (fbd.ShowDialog(dlg) == DialogResult.OK)
                            txt.Text = fbd.SelectedPath;
                    };
                    dlg.Controls.Add(browse);
                }
                y += inputs[i].Height + 10;
            }
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.Location = new Point(304, y);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.Location = new Point(385, y);
            dlg.Controls.AddRange(new Control[] { ok, cancel });
            dlg.AcceptButton = ok;
            dlg.CancelButton = cancel;
            dlg.ClientSize = new Size(508, y + 40);
            return dlg.ShowDialog(this) == DialogResult.OK;
        }
    }
}

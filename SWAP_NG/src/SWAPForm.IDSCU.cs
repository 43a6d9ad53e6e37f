using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IDS;
using NodeContainer;
using SWAP_NG.Data;
using SWAP_NG.Miscellaneous;
using SWAP_NG.MiscForms;

namespace SWAP_NG
{
    /// <summary>
    /// The IDSCU hand-off: scenario files for the outside IDSCU program, one per demand, and its
    /// output files read back into the project's ET database under the source "IDSCU".
    /// </summary>
    public partial class SWAPForm
    {
        partial void InitIDSCUMenu()
        {
            dataMenu.DropDownItems.Add("Create IDSCU Datasets...", null, miCreateIDSCUDatasets_Click);
            dataMenu.DropDownItems.Add("IDSCU Output...", null, miIDSCUOutput_Click);
        }

        void miCreateIDSCUDatasets_Click(object sender, EventArgs e)
        {
            Form dlg = new Form();
            dlg.Text = "Create IDSCU Datasets";
            dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
            dlg.ClientSize = new Size(460, 170);
            Label lFolder = new Label();
            lFolder.Text = "Folder:";
            lFolder.SetBounds(12, 15, 100, 20);
            TextBox tbFolder = new TextBox();
            tbFolder.SetBounds(115, 12, 250, 20);
            Button bBrowse = new Button();
            bBrowse.Text = "Browse...";
            bBrowse.SetBounds(372, 10, 76, 24);
            bBrowse.Click += delegate
            {
                FolderBrowserDialog fbd = new FolderBrowserDialog();
                fbd.SelectedPath = tbFolder.Text;
                if (fbd.ShowDialog(dlg) == DialogResult.OK)
                    tbFolder.Text = fbd.SelectedPath;
            };
            Label lStation = new Label();
            lStation.Text = "Weather station:";
            lStation.SetBounds(12, 45, 100, 20);
            TextBox tbStation = new TextBox();
            tbStation.SetBounds(115, 42, 250, 20);
            Button bStations = new Button();
            bStations.Text = "List...";
            bStations.SetBounds(372, 40, 76, 24);
            bStations.Click += delegate { ChooseWeatherStation(delegate(string code) { tbStation.Text = code; }); };
            CheckBox cbStationFromDB = new CheckBox();
            cbStationFromDB.Text = "Take each demand's station from the ET database";
            cbStationFromDB.SetBounds(12, 70, 430, 22);
            cbStationFromDB.Enabled = SWAP_Project.self.ET_DB != null;
            cbStationFromDB.CheckedChanged += delegate { tbStation.Enabled = bStations.Enabled = !cbStationFromDB.Checked; };
            CheckBox cbAllCrops = new CheckBox();
            cbAllCrops.Text = "Calculate for all crops";
            cbAllCrops.SetBounds(12, 95, 430, 22);
            Button bOK = new Button();
            bOK.Text = "OK";
            bOK.DialogResult = DialogResult.OK;
            bOK.SetBounds(290, 132, 76, 26);
            Button bCancel = new Button();
            bCancel.Text = "Cancel";
            bCancel.DialogResult = DialogResult.Cancel;
            bCancel.SetBounds(372, 132, 76, 26);
            dlg.Controls.AddRange(new Control[] { lFolder, tbFolder, bBrowse, lStation, tbStation, bStations, cbStationFromDB, cbAllCrops, bOK, bCancel });
            dlg.AcceptButton = bOK;
            dlg.CancelButton = bCancel;
            if (dlg.ShowDialog(this) == DialogResult.OK)
                CreateIDSCUDatasets(tbFolder.Text, tbStation.Text, cbStationFromDB.Checked ? SWAP_Project.self.ET_DB : null, cbAllCrops.Checked);
        }

        /// <summary>
        /// Runs SWAP_Project.CreateIDSCUDatasets on a BackgroundWorker with a ProgressDlg; the
        /// problems it lists are shown in an ErrorNavForm when it is done. With nexradDB each
        /// demand's station comes from that database, otherwise wsname is used.
        /// </summary>
        public BackgroundWorker CreateIDSCUDatasets(string dirpath, string wsname, ICIR nexradDB, bool calcForAllCrops)
        {
            List<string> errors = new List<string>();
            List<Node> errorNodes = new List<Node>();
            return RunJob("Create IDSCU Datasets", delegate(object sender, DoWorkEventArgs e)
            {
                bool done = SWAP_Project.self.CreateIDSCUDatasets((BackgroundWorker)sender, dirpath, new IDSCUReader.IDSCUData(), wsname, nexradDB, calcForAllCrops, ref errors, ref errorNodes);
                e.Result = done ? 0 : 1;
            }, delegate(bool success)
            {
                if (errors.Count > 0)
                {
                    ErrorNavForm errorForm = new ErrorNavForm();
                    errorForm.SetLists(errors, errorNodes);
                    errorForm.Show(this);
                }
            });
        }

        /// <summary>
        /// The list of IDSCU output files with the demand each one is for, and the conversion of
        /// the crop names in them to the project's crops.
        /// </summary>
        void miIDSCUOutput_Click(object sender, EventArgs e)
        {
            SWAP_Project proj = SWAP_Project.self;
            proj.idscuCropConversion.SetCropList(proj.cropData.cropList);
            Form dlg = new Form();
            dlg.Text = "IDSCU Output";
            dlg.ClientSize = new Size(800, 400);
            IDSGrid fileGrid = new IDSGrid();
            fileGrid.Dock = DockStyle.Fill;
            fileGrid.DataSource = proj.idscuData;
            IDSGrid cropGrid = new IDSGrid();
            cropGrid.Dock = DockStyle.Right;
            cropGrid.Width = 300;
            cropGrid.DataSource = proj.idscuCropConversion;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 34;
            Button bAdd = new Button();
            bAdd.Text = "Add Files...";
            bAdd.AutoSize = true;
            bAdd.Click += delegate
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Multiselect = true;
                ofd.Filter = "All files (*.*)|*.*";
                if (ofd.ShowDialog(dlg) == DialogResult.OK)
                {
                    AddIDSCUFiles(ofd.FileNames);
                    fileGrid.DataSource = proj.idscuData;
                }
            };
            Button bCrops = new Button();
            bCrops.Text = "Read Crop Names";
            bCrops.AutoSize = true;
            bCrops.Click += delegate
            {
                if (ReadIDSCUFiles(ReadIDSCUCropNames))
                    cropGrid.DataSource = proj.idscuCropConversion;
            };
            Button bLoad = new Button();
            bLoad.Text = "Load";
            bLoad.AutoSize = true;
            bLoad.Click += delegate
            {
                if (ReadIDSCUFiles(LoadIDSCUOutput))
                    MessageBox.Show(dlg, "Loaded " + proj.idscuData.idscuList.Count + " IDSCU output files into " + proj.ET_DB.db.DBName + ".");
            };
            Button bClose = new Button();
            bClose.Text = "Close";
            bClose.AutoSize = true;
            bClose.DialogResult = DialogResult.Cancel;
            buttons.Controls.AddRange(new Control[] { bAdd, bCrops, bLoad, bClose });
            dlg.Controls.AddRange(new Control[] { fileGrid, cropGrid, buttons });
            dlg.CancelButton = bClose;
            dlg.ShowDialog(this);
            proj.SetDirty();
        }

        /// <summary>
        /// Runs read, which needs the project's ET database; a file that can't be read is reported
        /// and false returned.
        /// </summary>
        bool ReadIDSCUFiles(MethodInvoker read)
        {
            if (SWAP_Project.self.ET_DB == null)
            {
                MessageBox.Show(this, "There is no ET database. Please choose one first.", "IDSCU Output");
                return false;
            }
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                read();
                return true;
            }
            catch (IOException ex)
            {
                MessageBox.Show(this, ex.Message, "IDSCU Output");
                return false;
            }
        }

        /// <summary>
        /// Each file is listed for the demand named like the file (CreateIDSCUDatasets names the
        /// scenario files after the demands); the grid changes it.
        /// </summary>
        public void AddIDSCUFiles(string[] paths)
        {
            foreach (string path in paths)
                SWAP_Project.self.idscuData.Add(new IDSCU_DataItem(path, Path.GetFileNameWithoutExtension(path)));
        }

        /// <summary>
        /// Adds the crops of the listed files that the conversion doesn't have yet, each kept under
        /// its own name until the grid maps it to a project crop.
        /// </summary>
        public void ReadIDSCUCropNames()
        {
            SWAP_Project proj = SWAP_Project.self;
            foreach (IDSCU_DataItem di in proj.idscuData.idscuList)
            {
                using (StreamReader sr = new StreamReader(di.pathname))
                {
                    foreach (string crop in proj.ET_DB.GetAvailableCropsFromIDSCU(sr))
                        if (!proj.idscuCropConversion.idscuCropList.ContainsKey(crop))
                            proj.idscuCropConversion.idscuCropList[crop] = crop;
                }
            }
        }

        /// <summary>
        /// Reads each listed file into the ET database as the location of its demand, source
        /// "IDSCU", with the crop names converted, and makes "IDSCU" the source the demands' CIR is
        /// read from.
        /// </summary>
        public void LoadIDSCUOutput()
        {
            SWAP_Project proj = SWAP_Project.self;
            foreach (IDSCU_DataItem di in proj.idscuData.idscuList)
            {
                using (StreamReader sr = new StreamReader(di.pathname))
                    proj.ET_DB.LoadIDSCU(false, di.dataset_name, sr, false, proj.idscuCropConversion.idscuCropList);
            }
            proj.ET_DB.sourceType = "IDSCU";
        }
    }
}

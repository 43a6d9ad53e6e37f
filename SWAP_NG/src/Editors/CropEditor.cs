/*
 * Shows the project's crop table and a crop-name mapping grid, and lets the user attach a crop
 * database to load crops from or save them to. The database is either an Access file picked
 * through a dialog or the MySQL entry in the combo. Each time the form becomes visible, UpdateData
 * refreshes both grids from the project. Choosing a database replaces proj.CropData_DB, which the
 * save button and UpdateData then read. Closing the form only hides it, so one instance is reused.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SourceGrid;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;

using IDS;
using SWAP_NG.Editors;
using SWAP_NG.Data;

namespace SWAP_NG.Editors
{
    public partial class CropEditor : Form
    {
        private SWAP_Project proj;        
        public CropNameChange cropChangeData;
        public event IDSBaseGrid.ColChangedEventHandler CropChangedEvent;

        /// <summary>
        /// The combo gets its entry here only if a new IMYSQLDB opens, so without a reachable
        /// server the list stays empty.
        /// </summary>
        public CropEditor (SWAP_Project theproj) {
            this.proj = theproj;
            InitializeComponent();
            CropChangedEvent += new IDSBaseGrid.ColChangedEventHandler(CropEditor_CropChangedEvent);

            //check for BRIRIFEN ET Database Connection
            IMYSQLDB cn = new IMYSQLDB();
            if (cn.Open()) {
                cmbDatabasePath.Items.Add("BRIRIFEN ET Database");
            }
        }

        void CropEditor_CropChangedEvent(object sender, IDSBaseGrid.ColChangedEventArgs e) {
            // Relies on cropChangeData having been built by UpdateData; it reads proj.ET_DB
            // without the null check UpdateData makes.
            cropChangeData.dbCropNames = (proj.ET_DB.GetCrops());
            grdCropNameChange.DataSource = cropChangeData;

        }

        public void UpdateData () {
            grdCrops.DataSource = proj.cropData;
            grdCrops.BuildGrid();
            List<string> dbCropNames = new List<string>();
            // Database crop names are gathered only when both a crop database and an ET database
            // are set; otherwise the name-change grid gets an empty list.
            if (proj.CropData_DB != null && proj.ET_DB != null) {
                foreach (string s in proj.ET_DB.GetCrops()) {
                    dbCropNames.Add(s);
                }
            }
            cropChangeData = new CropNameChange(SWAP_Project.self.GetCropNamesInDemands (), dbCropNames);
            grdCropNameChange.DataSource = cropChangeData;
        }

        private void CropChanged(object sender, IDSBaseGrid.ColChangedEventArgs e) {
            
        }

        private void CropEditor_VisibleChanged(object sender, EventArgs e) {
            if (this.Visible) {
                // The static list of demand crop names is refreshed before UpdateData rebuilds the
                // grids.
                SWAP_NG.Data.CropData.cropNamesInProject = SWAP_Project.self.GetCropNamesInDemands();
                UpdateData();
            }
        }

        private void bCropSaveToDB_Click(object sender, EventArgs e) {
            if (proj.CropData_DB != null) {
                // An Access database is written at once; a MySQL one only after
                // SetPasswordIfNeeded returns true, otherwise the save is skipped without a
                // message.
                if (proj.CropData_DB.db is IOLEDB || (proj.CropData_DB.db is IMYSQLDB && SWAP_Project.self.SetPasswordIfNeeded(proj.CropData_DB.db as IMYSQLDB))) {
                    proj.cropData.StoreCrops(proj.CropData_DB);
                }
            }
        }

        private void bCropsAddFromDemands_Click(object sender, EventArgs e) {
            proj.cropData.AddCropList(SWAP_Project.self.GetCropNamesInDemands());
            grdCrops.BuildGrid();
        }

        /// <summary>
        /// OK and Cancel both only hide the form; callers tell them apart by the DialogResult set
        /// in the designer.
        /// </summary>
        private void bOK_Click(object sender, EventArgs e) {
            Hide();
        }

        private void bCancel_Click(object sender, EventArgs e) {
            Hide();
        }

        private void bChooseDatabase_Click(object sender, EventArgs e) {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.AddExtension = true;
            dlg.Filter = "Access Databases (*.mdb) | *.mdb";
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                cmbDatabasePath.Text = dlg.FileName;
                // Replaces any current crop database with an Access one and creates its tables
                // before anything is read.
                proj.CropData_DB = new SWAP_NG.Data.Crop_DB_OLEDB();
                proj.CropData_DB.db.DBName = dlg.FileName;
                proj.CropData_DB.CreateTables();
                // The prompt appears only when the crop table already has rows, and it defaults to
                // No.
                if (proj.cropData.RowCount > 0) {
                    if (MessageBox.Show("Update crop table from database?", "Update Table", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes) {
                        proj.cropData.UpdateCrops(proj.CropData_DB);
                        grdCrops.BuildGrid();
                    }
                }
            }
        }

        private void cmbDatabasePath_SelectedIndexChanged(object sender, EventArgs e) {
            
            // Every selection builds a fresh MySQL crop database named after the selected item.
            // Tables are created only when IsOK is false and the password step succeeds.
            proj.CropData_DB = new Crop_DB_MySQL();
            proj.CropData_DB.db.DBName = cmbDatabasePath.SelectedItem as string;
            if (!(proj.CropData_DB as Crop_DB_MySQL).IsOK()) {

                if (proj.CropData_DB.db is IOLEDB || (proj.CropData_DB.db is IMYSQLDB && SWAP_Project.self.SetPasswordIfNeeded(proj.CropData_DB.db as IMYSQLDB ))) {
                    (proj.CropData_DB as Crop_DB_MySQL).CreateTables();
                }
            }
            // Crops are loaded even when table creation was skipped.
            proj.cropData.UpdateCrops(proj.CropData_DB);
            grdCrops.BuildGrid();
        }

        private void CropEditor_FormClosing(object sender, FormClosingEventArgs e) {
            // Cancelling the close keeps the instance alive, so a later Show reuses it and
            // VisibleChanged refreshes its data.
            e.Cancel = true;
            Hide();
        }
    }
}

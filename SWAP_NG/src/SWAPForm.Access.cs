using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using IDS;
using SWAP_NG.Data;
using SWAP_NG.Editors;
using SWAP_NG.Miscellaneous;

namespace SWAP_NG
{
    /// <summary>
    /// Access databases: the project's ET/CIR database, a copy of the MySQL ET database into a new
    /// Access file, the crop editor and the demand database calculators.
    /// </summary>
    public partial class SWAPForm
    {
        partial void InitAccessMenu()
        {
            dataMenu.DropDownItems.Add("&Access ET Database...", null, miAccessETDatabase_Click);
            dataMenu.DropDownItems.Add("&Copy MySQL ET Database to Access...", null, miCopyETToAccess_Click);
            demandsMenu.DropDownItems.Add("&Crop Editor...", null, miCropEditor_Click);
            demandsMenu.DropDownItems.Add("Demand &Database Calculators...", null, miDemandDBEditor_Click);
        }

        void miAccessETDatabase_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Access Databases (*.mdb)|*.mdb";
            if (ofd.ShowDialog() == DialogResult.OK)
                UseAccessETDatabase(ofd.FileName);
        }

        /// <summary>
        /// Makes the Access database the project's ET source, creating its tables when they are
        /// missing, and loads its source, crop and period lists on ET_DB.bw (RecalculateDemandCIR
        /// waits for it).
        /// </summary>
        public void UseAccessETDatabase(string path)
        {
            CIR_DB_OLEDB cir = new CIR_DB_OLEDB();
            cir.db.DBName = path;
            if (!cir.db.IsOpen())
            {
                MessageBox.Show("Unable to open database " + path, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (!cir.IsOK())
                cir.CreateTables();
            UseETDatabase(cir);
        }

        void miCopyETToAccess_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Access Databases (*.mdb)|*.mdb";
            if (sfd.ShowDialog() != DialogResult.OK)
                return;
            TextEntry years = new TextEntry();
            years.Text = "Copy ET Database";
            years.label.Text = "Years to copy (first-last):";
            if (SWAP_Project.self.GetStartYear() > 0)
                years.txtEntry.Text = SWAP_Project.self.GetStartYear() + "-" + SWAP_Project.self.GetEndYear();
            if (years.ShowDialog(this) != DialogResult.OK)
                return;
            string[] span = years.txtEntry.Text.Split('-');
            int first, last;
            if (!int.TryParse(span[0], out first) || !int.TryParse(span[span.Length - 1], out last))
            {
                MessageBox.Show("Enter the years as first-last, e.g. 2007-2008.");
                return;
            }
            List<int> yearList = new List<int>();
            for (int y = first; y <= last; y++)
                yearList.Add(y);
            CopyETToAccess(sfd.FileName, SWAP_Project.self.GetLocationListFromDemands(), yearList);
        }

        /// <summary>
        /// Copies the MySQL ET and precipitation of the locations (all when the list is empty) and
        /// years into the Access database at path, on a BackgroundWorker. A new database starts as
        /// an empty file (Access databases are SQLite files here, see README).
        /// </summary>
        void CopyETToAccess(string path, List<string> locations, List<int> years)
        {
            if (!File.Exists(path))
                File.Create(path).Close();
            CIR_DB_OLEDB copy = null;
            RunJob("Copying ET Database", delegate(object s, DoWorkEventArgs args)
            {
                BackgroundWorker bw = (BackgroundWorker)s;
                copy = SWAP_Project.self.SaveToDatabase(bw, path, locations, years);
                args.Cancel = bw.CancellationPending;
            }, delegate(bool success)
            {
                if (copy != null)
                    copy.OLEDB.accessCon.Close();
                if (success)
                    MessageBox.Show("ET data copied to " + path);
            });
        }

        // The crop editor and the demand database calculators hide on close and are reused while
        // the project stays the same; they are shown modeless (a modal form that hides instead of
        // closing leaves the main window disabled under Mono).
        CropEditor cropEditor;
        DemandDBEditor demandDBEditor;
        SWAP_Project cropEditorProject, demandDBEditorProject;

        void miCropEditor_Click(object sender, EventArgs e)
        {
            if (cropEditor == null || cropEditorProject != SWAP_Project.self)
            {
                if (cropEditor != null)
                    cropEditor.Dispose();
                CropEditor editor = new CropEditor(SWAP_Project.self);
                editor.VisibleChanged += delegate
                {
                    if (!editor.Visible)
                        RenameCrops(editor.cropChangeData);
                };
                cropEditor = editor;
                cropEditorProject = SWAP_Project.self;
            }
            cropEditor.Show(this);
        }

        /// <summary>
        /// The names changed on the crop editor's "Change Crop Names" tab, in the demands and the
        /// crop list.
        /// </summary>
        public void RenameCrops(CropNameChange changes)
        {
            if (changes != null && changes.HasChanges())
            {
                SWAP_Project.self.RenameCropsInDemand(new List<string>[] { changes.oldNames, changes.newNames });
                SWAP_Project.self.SetDirty();
            }
        }

        void miDemandDBEditor_Click(object sender, EventArgs e)
        {
            DemandDBConfig config = SWAP_Project.self.demandDB;
            config.demandChoices = SWAP_Project.self.GetDemandNames();
            config.UpdateChoices();
            if (demandDBEditor == null || demandDBEditorProject != SWAP_Project.self)
            {
                if (demandDBEditor != null)
                    demandDBEditor.Dispose();
                demandDBEditor = new DemandDBEditor();
                demandDBEditor.SetData(config);
                demandDBEditor.VisibleChanged += delegate { SWAP_Project.self.SetDirty(); };
                demandDBEditorProject = SWAP_Project.self;
            }
            demandDBEditor.Show(this);
        }
    }
}

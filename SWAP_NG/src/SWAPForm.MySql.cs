using System;
using System.ComponentModel;
using System.Windows.Forms;
using SWAP_NG.Data;
using SWAP_NG.Miscellaneous;

namespace SWAP_NG
{
    /// <summary>
    /// The MySQL ET database (server and reader password from the configuration file) as the
    /// project's ET/CIR source.
    /// </summary>
    public partial class SWAPForm
    {
        partial void InitMySqlMenu()
        {
            dataMenu.DropDownItems.Add("&MySQL ET Database", null, miMySqlETDatabase_Click);
        }

        /// <summary>
        /// Connects as the reader, asks for the editor password where the subnet setting says so
        /// (Cancel keeps the reader), creates the tables when they are missing and makes the
        /// database the project's ET source.
        /// </summary>
        void miMySqlETDatabase_Click(object sender, EventArgs e)
        {
            CIR_DB_MySQL cir = new CIR_DB_MySQL();
            if (!cir.db.Open())
            {
                MessageBox.Show("Unable to connect to the MySQL ET database.", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            SWAP_Project.self.SetPasswordIfNeeded(cir.DB);
            if (!cir.IsOK())
                cir.CreateTables();
            UseETDatabase(cir);
        }

        /// <summary>
        /// Makes cir the project's ET source and loads its source, crop and period lists on
        /// ET_DB.bw (RecalculateDemandCIR waits for it).
        /// </summary>
        public void UseETDatabase(ICIR cir)
        {
            SWAP_Project.self.ET_DB = cir;
            SWAP_Project.self.SetDirty();

            cir.bw = RunJob("Loading ET Database", delegate(object s, DoWorkEventArgs args) { cir.BuildCache((BackgroundWorker)s); }, null);
        }
    }
}

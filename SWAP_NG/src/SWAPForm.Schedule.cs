using System;
using System.Drawing;
using System.Windows.Forms;
using IDS;
using SWAP_NG.Editors;

// The tests (tests/SWAP.Tests) reach internal members such as GLPK_test and AddAcreageData.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("SWAP.Tests")]

namespace SWAP_NG
{
    public partial class SWAPForm
    {
        /// <summary>
        /// The scheduler window of the current project. It only hides when closed, so its run and
        /// settings stay until the project changes.
        /// </summary>
        public RunDlg runDlg;

        partial void InitScheduleMenu()
        {
            scheduleMenu.DropDownItems.Add("&Scheduler...", null, delegate { GetRunDlg().Show(); });
            scheduleMenu.DropDownItems.Add("&Generate Schedules", null, delegate { GetRunDlg().GenerateSchedules(); });
            scheduleMenu.DropDownItems.Add("&Maximum Feasible Farm Delivery", null, miMaxFeasible_Click);
            scheduleMenu.DropDownItems.Add(new ToolStripSeparator());
            scheduleMenu.DropDownItems.Add("&Test GLPK", null, delegate
            {
                bool ok = new GLPK_test().Run("sample");
                MessageBox.Show(ok ? "GLPK solved the sample problem." : "GLPK failed to solve the sample problem.", "Test GLPK");
            });
        }

        /// <summary>
        /// The scheduler of SWAP_Project.self, made anew when the project has changed.
        /// </summary>
        public RunDlg GetRunDlg()
        {
            if (runDlg == null || runDlg.proj != SWAP_Project.self)
            {
                if (runDlg != null)
                    runDlg.Dispose();
                runDlg = new RunDlg(SWAP_Project.self, "Scheduler");
            }
            return runDlg;
        }

        /// <summary>
        /// Runs the feasibility probe on every stream with demands, then shows the streams summary
        /// with the feasible flows.
        /// </summary>
        void miMaxFeasible_Click(object sender, EventArgs e)
        {
            if (SWAP_Project.self.GetStartYear() <= 0)
            {
                MessageBox.Show("No run can be performed until demand data or inflow data have been added.");
                return;
            }
            SWAP_Project.self.CalculateMaximumFeasibleFarmDelivery();
            miStreamSummary_Click(sender, e);
        }
    }
}

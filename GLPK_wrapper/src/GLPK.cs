using System;
using System.Data;
using System.Runtime.InteropServices;
using SWAP_NG.Database;

namespace GLPK_wrapper
{
    public unsafe class GLPK : IDisposable
    {

        public unsafe glp_prob* lp;



        public unsafe GLPK()
        {

            lp = Module1._glp_lpx_create_prob();

        }


        private unsafe void DeleteProblem()
        {
            Module1._glp_lpx_delete_prob(lp);

        }
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {

            // Frees only on explicit disposal; with disposing false nothing is deleted.
            if (disposing && lp != null)
            {
                Module1._glp_lpx_delete_prob(lp); // free memory
                // Nulling lp makes repeated Dispose calls skip the delete, so native memory is
                // freed once.
                lp = null;
            }
        }
        public  void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);

        }

        /// <summary>
        /// Loads the linear program in ds into lp (replacing any earlier one), solves it with the
        /// simplex method and writes each row's and column's primal value into its "Prim".
        /// Returns true when an optimal solution was found.
        /// </summary>
        public unsafe bool Create(GLPK_dataset ds, string name)
        {
            // Position + 1 is the GLP_ value: GLP_FR 1, GLP_LO 2, GLP_UP 3, GLP_DB 4, GLP_FX 5.
            string[] boundTypes = { "LPX_FR", "LPX_LO", "LPX_UP", "LPX_DB", "LPX_FX" };
            int m = ds.Rows.Rows.Count, n = ds.Cols.Rows.Count, ne = ds.Coeff_matrix.Rows.Count;
            Module1.glp_erase_prob(lp);
            Module1.glp_set_obj_dir(lp, (string)ds.Problem.Rows[0]["Direction"] == "LPX_MAX" ? 2 : 1); // GLP_MAX : GLP_MIN
            foreach (DataRow r in ds.Rows.Rows)
                Module1.glp_set_row_bnds(lp, Module1.glp_add_rows(lp, 1), Array.IndexOf(boundTypes, (string)r["Bound_Type"]) + 1, (double)r["LB"], (double)r["UB"]);
            foreach (DataRow c in ds.Cols.Rows)
            {
                int j = Module1.glp_add_cols(lp, 1);
                Module1.glp_set_col_bnds(lp, j, Array.IndexOf(boundTypes, (string)c["Bound_Type"]) + 1, (double)c["LB"], (double)c["UB"]);
                Module1.glp_set_obj_coef(lp, j, (double)c["Obj_Coef"]);
            }
            // GLPK reads the entries from index 1; index 0 stays unused.
            int[] ia = new int[ne + 1], ja = new int[ne + 1];
            double[] ar = new double[ne + 1];
            for (int k = 1; k <= ne; k++)
            {
                DataRow e = ds.Coeff_matrix.Rows[k - 1];
                ia[k] = (int)e["Row"];
                ja[k] = (int)e["Col"];
                ar[k] = (double)e["Value"];
            }
            // An entry outside the rows/columns (a node missing from the node list gives row 0) or
            // a repeated (row, column) pair would abort the process inside glp_load_matrix.
            if (Module1.glp_check_dup(m, n, ne, ia, ja) != 0)
                return false;
            Module1.glp_load_matrix(lp, ne, ia, ja, ar);
            Module1.glp_term_out(0); // GLP_OFF
            Module1.glp_simplex(lp, null);
            for (int i = 0; i < m; i++)
                ds.Rows[i]["Prim"] = Module1.glp_get_row_prim(lp, i + 1);
            for (int j = 0; j < n; j++)
                ds.Cols[j]["Prim"] = Module1.glp_get_col_prim(lp, j + 1);
            return Module1.glp_get_status(lp) == 5; // GLP_OPT
        }








    }
}
